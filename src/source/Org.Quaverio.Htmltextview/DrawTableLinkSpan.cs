/*
 * C# peer of a Java class reached through JNI: the public constructor creates the Java object, the
 * protected one wraps an existing reference, and class_ref caches the class handle.
 */
using System;
using Android.Runtime;

namespace Org.Quaverio.Htmltextview
{
    [Register("org/quaverio/htmltextview/DrawTableLinkSpan", DoNotGenerateAcw = true)]
    public class DrawTableLinkSpan : Java.Lang.Object
    {
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/quaverio/htmltextview/DrawTableLinkSpan", ref java_class_handle); }
        }

        protected DrawTableLinkSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public DrawTableLinkSpan() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is non-zero only when a base constructor has already made the Java object,
            // and then no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            // A C# subclass gets its Java object from its own type and the no-argument signature,
            // not from this class's cached constructor id.
            if (GetType() != typeof(DrawTableLinkSpan))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "()V");
                return;
            }

            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
        }
    }
}
