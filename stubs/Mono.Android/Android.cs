// Stand-in for the Android.* types of Mono.Android that are called here, over android.jar.
using System;
using Android.Graphics.Drawables;
using Android.Runtime;
using Org.Xml.Sax;

namespace Android.Content
{
    /// <summary>
    /// Mono.Android's Context is abstract and takes no folder; this stub builds one from an app
    /// directory through a Java constructor that takes the path as a string.
    /// </summary>
    public class Context(string appDirectory) : Java.Lang.Object(JNIEnv.NewObject("android/content/Context", "(Ljava/lang/String;)V",
        new JValue(JNIEnv.NewString(appDirectory))), JniHandleOwnership.TransferLocalRef);
}

namespace Android.Widget
{
    public class TextView(Content.Context context) : Java.Lang.Object(JNIEnv.NewObject("android/widget/TextView", "(Landroid/content/Context;)V",
        new JValue(context)), JniHandleOwnership.TransferLocalRef);
}

namespace Android.Graphics
{
    public class Rect(IntPtr handle, JniHandleOwnership transfer) : Java.Lang.Object(handle, transfer)
    {
        public string ToShortString() => CallString("toShortString");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable(IntPtr handle, JniHandleOwnership transfer) : Java.Lang.Object(handle, transfer)
    {
        public Rect Bounds => GetObject<Rect>(Call("getBounds", "()Landroid/graphics/Rect;"), JniHandleOwnership.TransferLocalRef);
    }
}

namespace Android.Text
{
    public interface ISpanned : IJavaObject
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    public interface IEditable : ISpanned { }

    public class SpannableStringBuilder(IntPtr handle, JniHandleOwnership transfer) : Java.Lang.Object(handle, transfer), IEditable
    {
        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) =>
            JNIEnv.GetArray<Java.Lang.Object>(Call("getSpans", "(IILjava/lang/Class;)[Ljava/lang/Object;", new JValue(start), new JValue(end), new JValue(type)));
        public int GetSpanStart(Java.Lang.Object tag) => CallInt("getSpanStart", "(Ljava/lang/Object;)I", new JValue(tag));
        public int GetSpanEnd(Java.Lang.Object tag) => CallInt("getSpanEnd", "(Ljava/lang/Object;)I", new JValue(tag));
    }

    public static class Html
    {
        public interface IImageGetter : IJavaObject
        {
            Drawable GetDrawable(string source);
        }

        public interface ITagHandler : IJavaObject
        {
            void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader);
        }

        public static unsafe ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler)
        {
            IntPtr kls = JNIEnv.FindClass("android/text/Html");
            JValue* args = stackalloc[] { new JValue(JNIEnv.NewString(source)), new JValue(imageGetter), new JValue(tagHandler) };
            IntPtr fromHtml = JNIEnv.GetStaticMethodID(kls, "fromHtml", "(Ljava/lang/String;Landroid/text/Html$ImageGetter;Landroid/text/Html$TagHandler;)Landroid/text/Spanned;");
            // The result is always wrapped as a SpannableStringBuilder peer, whereas Mono.Android
            // picks the peer type from the returned object's Java class.
            return Java.Lang.Object.GetObject<SpannableStringBuilder>(JNIEnv.CallStaticObjectMethod(kls, fromHtml, args), JniHandleOwnership.TransferLocalRef);
        }
    }
}

namespace Org.Xml.Sax
{
    public interface IXMLReader : IJavaObject { }
}
