using System;
using System.IO;
using Android.Content;
using Android.Widget;
using Org.Quaverio.Htmltextview;
using Xunit;

namespace HtmlTextView.Tests
{
    public class ImageGetterTests
    {
        internal static readonly Context App = new Context(Path.Combine(AppContext.BaseDirectory, "app"));

        [Fact]
        public void ResourceImageIsFoundByNameWithBoundsAtItsSize()
        {
            var drawable = new HtmlResImageGetter(new TextView(App)).GetDrawable("dot");
            Assert.Equal((3, 2), (drawable.IntrinsicWidth, drawable.IntrinsicHeight));
            Assert.Equal("[0,0][3,2]", drawable.Bounds.ToShortString());
        }

        [Fact]
        public void AssetImageIsFoundThroughEitherConstructor()
        {
            foreach (var getter in new[] { new HtmlAssetsImageGetter(App), new HtmlAssetsImageGetter(new TextView(App)) })
                Assert.Equal("[0,0][4,5]", getter.GetDrawable("images/box.png").Bounds.ToShortString());
        }

        [Fact]
        public void UnknownResourceAndMissingAssetGiveNull()
        {
            Assert.Null(new HtmlResImageGetter(new TextView(App)).GetDrawable("nothing"));
            Assert.Null(new HtmlAssetsImageGetter(App).GetDrawable("images/nothing.png"));
        }
    }
}
