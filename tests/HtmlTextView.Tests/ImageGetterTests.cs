/*
 * Checks both image getters against a test app folder: a resource found by bare name and an asset
 * found by path give drawables with the expected bounds, and unknown names give null.
 */
using System;
using Android.Content;
using Android.Widget;
using Org.Quaverio.Htmltextview;
using Xunit;

namespace HtmlTextView.Tests
{
    public class ImageGetterTests
    {
        /// <summary>
        /// One Context shared by every test here and by TagHandlerTests, pointed at the app folder
        /// beside the test binaries.
        /// </summary>
        internal static readonly Context App = new Context(AppContext.BaseDirectory + "app");

        [Fact]
        public void ResourceImageIsFoundByNameWithBoundsAtItsSize() =>
            Assert.Equal("[0,0][3,2]", new HtmlResImageGetter(new TextView(App)).GetDrawable("dot").Bounds.ToShortString());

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
