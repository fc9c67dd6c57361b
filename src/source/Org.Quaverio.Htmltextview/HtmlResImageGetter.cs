/*
 * Wraps a Java image getter that Android's HTML parser can ask for drawables. Managed code can
 * create it for a TextView and call or override GetDrawable. Managed calls reach the Java object
 * through a cached method ID. When Java calls getDrawable on an object backed by a managed
 * subclass, the registered connector routes the call to n_GetDrawable, which finds the managed
 * object and runs the virtual GetDrawable. The class handle, method IDs and callback delegate are
 * static and are filled in on first use.
 */
using System;
using Android.Runtime;
using static Android.Text.Html;

namespace Org.Quaverio.Htmltextview
{
    [Register("org/quaverio/htmltextview/HtmlResImageGetter", DoNotGenerateAcw = true)]
    public class HtmlResImageGetter : Java.Lang.Object, IImageGetter
    {
        /// <summary>
        /// Holds the Java class reference; the first read of class_ref fills it through FindClass,
        /// and later reads reuse it.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Landroid_widget_TextView_;
        static Delegate cb_getDrawable_Ljava_lang_String_;
        static IntPtr id_getDrawable_Ljava_lang_String_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/quaverio/htmltextview/HtmlResImageGetter", ref java_class_handle); }
        }

        /// <summary>
        /// Works with ThresholdType to pick how GetDrawable calls Java: an exact HtmlResImageGetter
        /// calls getDrawable virtually, while a subclass calls the Java version nonvirtually so it
        /// does not loop back into its own managed override.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(HtmlResImageGetter); }
        }

        /// <summary>
        /// Wraps a Java object that already exists, given its JNI handle; transfer says whether
        /// this wrapper takes over that reference.
        /// </summary>
        protected HtmlResImageGetter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/widget/TextView;)V", "")]
        public unsafe HtmlResImageGetter(Android.Widget.TextView view) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists, so no second object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(view);
            // For a managed subclass, the object is created from the managed type, so the Java
            // peer of that subclass is built rather than the plain Java class.
            if (GetType() != typeof(HtmlResImageGetter))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Landroid/widget/TextView;)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Landroid/widget/TextView;)V", args);
                return;
            }

            if (id_ctor_Landroid_widget_TextView_ == IntPtr.Zero)
                id_ctor_Landroid_widget_TextView_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Landroid/widget/TextView;)V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_widget_TextView_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_widget_TextView_, args);
        }

        /// <summary>
        /// Connector named in GetDrawable's Register attribute; it builds the JNI callback delegate
        /// once and returns the cached one afterwards.
        /// </summary>
        static Delegate GetGetDrawable_Ljava_lang_String_Handler()
        {
            if (cb_getDrawable_Ljava_lang_String_ == null)
                cb_getDrawable_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetDrawable_Ljava_lang_String_));
            return cb_getDrawable_Ljava_lang_String_;
        }

        /// <summary>
        /// Runs when Java calls getDrawable: it looks up the managed peer, converts the Java
        /// string, and returns the resulting Drawable to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetDrawable_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_source)
        {
            HtmlResImageGetter self = GetObject<HtmlResImageGetter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string source = JNIEnv.GetString(native_source, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.GetDrawable(source));
        }

        [Register("getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "GetGetDrawable_Ljava_lang_String_Handler")]
        public virtual unsafe Android.Graphics.Drawables.Drawable GetDrawable(string source)
        {
            if (id_getDrawable_Ljava_lang_String_ == IntPtr.Zero)
                id_getDrawable_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;");
            // This Java string is a local reference owned here, so the finally block deletes it
            // whether the call returns or throws.
            IntPtr native_source = JNIEnv.NewString(source);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_source);
                if (GetType() == ThresholdType)
                    return GetObject<Android.Graphics.Drawables.Drawable>(JNIEnv.CallObjectMethod(Handle, id_getDrawable_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
                return GetObject<Android.Graphics.Drawables.Drawable>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;"), args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_source);
            }
        }
    }
}
