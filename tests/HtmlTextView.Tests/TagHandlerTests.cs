/*
 * Runs HTML through Html.FromHtml with the tag handler and checks the resulting text plus each
 * span's kind and range, covering lists, code, center, strike, tables and images.
 */
using System.Linq;
using Android.Text;
using Org.Quaverio.Htmltextview;
using Xunit;
using static Org.Quaverio.Htmltextview.HtmlTagHandler;

namespace HtmlTextView.Tests
{
    public class TagHandlerTests
    {
        // The text, then each span: its kind, start and end.
        static string Format(string html, HtmlTagHandler handler = null)
        {
            // A null handler means a fresh HtmlTagHandler; images resolve as assets of the shared
            // test app.
            var text = Html.FromHtml(html, new HtmlAssetsImageGetter(ImageGetterTests.App), handler ?? new HtmlTagHandler());
            var spans = text.GetSpans(0, text.ToString().Length, Java.Lang.Class.FromType(typeof(Java.Lang.Object)));
            // Only the part after the last dot is kept, so inner classes keep their $ part, as in
            // LeadingMarginSpan$Standard.
            return text + string.Concat(spans.Select(s => $"|{s.Class.Name.Split('.').Last()} {text.GetSpanStart(s)} {text.GetSpanEnd(s)}"));
        }

        [Fact]
        public void ListItemsGetLinesBulletsAndOneMoreMarginWhenNested() => Assert.StartsWith(
            "a\nb\nc\n|LeadingMarginSpan$Standard 2 4|BulletSpan 2 4|LeadingMarginSpan$Standard 0 4|BulletSpan 0 4|",
            Format($"<{UnorderedList}><{ListItem}>a<ul><li>b</li></ul></{ListItem}><{ListItem}>c</{ListItem}></{UnorderedList}>"));

        [Fact]
        public void OrderedListsNumberFromOneEachAroundNestedBullets()
        {
            Assert.Equal("1. a\n2. b\n1. c\n", Format("<ol><li>a</li><li>b</li></ol><ol><li>c</li></ol>").Split('|')[0]);
            // The nested item starts after the five characters of 1. a and its newline, so its
            // spans run from 5 to 7 over b and its newline.
            Assert.StartsWith("1. a\nb\n2. c\n|LeadingMarginSpan$Standard 5 7|BulletSpan 5 7|", Format("<ol><li>a<ul><li>b</li></ul></li><li>c</li></ol>"));
        }

        [Fact]
        public void CodeCenterAndStrikeSpanTheirText() => Assert.Equal(
            "xcmstu|TypefaceSpan 1 2|AlignmentSpan$Standard 2 3|StrikethroughSpan 3 4|StrikethroughSpan 4 5|StrikethroughSpan 5 6",
            Format("x<code>c</code><center>m</center><strike>s</strike><s>t</s><del>u</del>"));

        [Fact]
        public void TableIsDrawnAsLinkOnlyWhenItsSpanIsSet()
        {
            const string table = "x<table><tr><th>A</th><th>B</th></tr><tr><td>1</td><td>2</td></tr></table>y";
            var handler = new HtmlTagHandler();
            handler.SetDrawTableLinkSpan(new DrawTableLinkSpan());
            // The link span covers the table rows from index 2 to 10, that is A B, a newline, 1 2
            // and a newline, and leaves x and y outside.
            Assert.Equal("x\nA B\n1 2\ny|DrawTableLinkSpan 2 10", Format(table, handler));
            Assert.Equal("x\nA B\n1 2\ny", Format(table));
        }

        [Fact]
        public void ImageTagHoldsTheAssetImageOrNothing() =>
            Assert.Equal("a\uFFFCb\uFFFC|ImageSpan 1 2", Format("a<img src=\"images/box.png\"/>b<img src=\"none.png\"/>"));
    }
}
