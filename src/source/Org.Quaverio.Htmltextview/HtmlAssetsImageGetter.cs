/*
 * Wraps a Java HTML image getter so managed code can create it and call getDrawable, and so Java
 * can call back into managed overrides. Both public constructors build the Java object through
 * JNI, passing a Context or a TextView. JNI method IDs are looked up on first use and cached in
 * static fields. GetDrawable turns the source into a Java string, calls the Java method and wraps
 * the returned Drawable handle. Java reaches n_GetDrawable through the delegate from the handler
 * method named in the Register attribute.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Widget;

namespace Org.Quaverio.Htmltextview
{
    [Register("org/quaverio/htmltextview/HtmlAssetsImageGetter", DoNotGenerateAcw = true)]
    public class HtmlAssetsImageGetter : Java.Lang.Object, Html.IImageGetter
    {
        private const string ContextCtorSignature = "(Landroid/content/Context;)V";
        private const string TextViewCtorSignature = "(Landroid/widget/TextView;)V";
        private const string GetDrawableSignature = "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;";

        /// <summary>
        /// Filled in by FindClass the first time class_ref is read, then reused.
        /// </summary>
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_Context;
        private static IntPtr id_ctor_TextView;
        private static Delegate cb_getDrawable;
        private static IntPtr id_getDrawable;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/quaverio/htmltextview/HtmlAssetsImageGetter", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(HtmlAssetsImageGetter); }
        }

        protected HtmlAssetsImageGetter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public HtmlAssetsImageGetter(Context context)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java object is already attached to this wrapper, no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            CreateJavaInstance(ContextCtorSignature, ref id_ctor_Context, context);
        }

        [Register(".ctor", "(Landroid/widget/TextView;)V", "")]
        public HtmlAssetsImageGetter(TextView view)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            CreateJavaInstance(TextViewCtorSignature, ref id_ctor_TextView, view);
        }

        private unsafe void CreateJavaInstance(string signature, ref IntPtr ctorId, IJavaObject argument)
        {
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(argument);

            // A managed subclass is created by its own type, so the Java wrapper of the subclass
            // is built rather than this class; the cached ctorId applies only to this exact class.
            if (GetType() != typeof(HtmlAssetsImageGetter))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }

            // Looked up once per constructor signature and kept in the static field passed by
            // reference.
            if (ctorId == IntPtr.Zero)
                ctorId = JNIEnv.GetMethodID(class_ref, "<init>", signature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, ctorId, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, ctorId, args);
        }

        private static Delegate GetGetDrawable_Ljava_lang_String_Handler()
        {
            // Created once and kept in a static field, so every call returns the same delegate.
            if (cb_getDrawable == null)
                cb_getDrawable = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetDrawable));
            return cb_getDrawable;
        }

        private static IntPtr n_GetDrawable(IntPtr jnienv, IntPtr native__this, IntPtr native_source)
        {
            // DoNotTransfer because these handles belong to the calling Java frame, not to the
            // wrappers.
            var self = GetObject<HtmlAssetsImageGetter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string source = JNIEnv.GetString(native_source, JniHandleOwnership.DoNotTransfer);
            // A new local reference is returned for the Java caller to own.
            return JNIEnv.ToLocalJniHandle(self.GetDrawable(source));
        }

        [Register("getDrawable", "(Ljava/lang/String;)Landroid/graphics/drawable/Drawable;", "GetGetDrawable_Ljava_lang_String_Handler")]
        public virtual unsafe Drawable GetDrawable(string source)
        {
            if (id_getDrawable == IntPtr.Zero)
                id_getDrawable = JNIEnv.GetMethodID(class_ref, "getDrawable", GetDrawableSignature);

            IntPtr nativeSource = JNIEnv.NewString(source);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(nativeSource);

                IntPtr result;
                // A subclass calls non-virtually so the Java implementation runs; a virtual call
                // would dispatch back into the managed override and recurse.
                if (GetType() == ThresholdType)
                {
                    result = JNIEnv.CallObjectMethod(Handle, id_getDrawable, args);
                }
                else
                {
                    IntPtr methodId = JNIEnv.GetMethodID(ThresholdClass, "getDrawable", GetDrawableSignature);
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, methodId, args);
                }
                // TransferLocalRef hands the result's local reference to the wrapper.
                return GetObject<Drawable>(result, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Runs in finally so the Java string's local reference is freed even when the call
                // throws.
                JNIEnv.DeleteLocalRef(nativeSource);
            }
        }
    }
}
