// Does an app's part, then prints the text and each span. Arguments: HTML-FILE APP-FOLDER assets|res
using System;
using System.IO;
using Android.Content;
using Android.Text;
using Android.Widget;
using Org.Quaverio.Htmltextview;

var textView = new TextView(new Context(args[1]));
var handler = new HtmlTagHandler();
handler.SetDrawTableLinkSpan(new DrawTableLinkSpan());
// The third argument "res" selects resource lookup; any other value reads images from assets.
Html.IImageGetter getter = args[2] == "res" ? new HtmlResImageGetter(textView) : new HtmlAssetsImageGetter(textView);
var text = Html.FromHtml(File.ReadAllText(args[0]), getter, handler);
Console.WriteLine(text);
// Asking for java.lang.Object spans returns every span over the whole text, whatever its kind.
foreach (var span in text.GetSpans(0, text.ToString().Length, Java.Lang.Class.FromType(typeof(Java.Lang.Object))))
    Console.WriteLine($"{span.Class.Name} {text.GetSpanStart(span)} {text.GetSpanEnd(span)}");
