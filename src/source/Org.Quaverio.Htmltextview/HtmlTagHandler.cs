/*
 * Wraps a Java tag handler that Android's HTML parser calls for tags it does not handle itself,
 * and adds setters for a clickable table span and a table link span. Each Java method comes in
 * three parts. A static connector builds and caches a JNI callback delegate. An n_ entry point
 * turns raw JNI handles into managed objects and calls the virtual method. The public virtual
 * method calls Java through a method ID cached on first use. Every call uses Handle, so the object
 * must first be made by a constructor. The nested types can only wrap Java objects that already
 * exist.
 */
using System;
using Android.Runtime;
using Android.Text;
using static Android.Text.Html;
using Org.Xml.Sax;

namespace Org.Quaverio.Htmltextview
{
    [Register("org/quaverio/htmltextview/HtmlTagHandler", DoNotGenerateAcw = true)]
    public class HtmlTagHandler : Java.Lang.Object, ITagHandler
    {
        /// <summary>
        /// Mirrors the Java constant LIST_ITEM. Because this is a C# const, its value is built into
        /// the calling code rather than read from Java at run time; the same holds for the two
        /// constants below.
        /// </summary>
        [Register("LIST_ITEM")]
        public const String ListItem = "HTML_TEXTVIEW_ESCAPED_LI_TAG";
        [Register("ORDERED_LIST")]
        public const String OrderedList = "HTML_TEXTVIEW_ESCAPED_OL_TAG";
        [Register("UNORDERED_LIST")]
        public const String UnorderedList = "HTML_TEXTVIEW_ESCAPED_UL_TAG";

        /// <summary>
        /// Holds the Java class reference; the first read of class_ref fills it through FindClass.
        /// Every method ID below is looked up against this class.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// JNI ID of the Java no-argument constructor, looked up only when an exact HtmlTagHandler
        /// is created.
        /// </summary>
        static IntPtr id_ctor;
        /// <summary>
        /// Each cb_ field holds the callback delegate for one Java method, built once by its
        /// connector. Each id_ field holds that method's JNI ID, looked up on the first managed
        /// call. All are static and shared by every instance.
        /// </summary>
        static Delegate cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
        static IntPtr id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
        static Delegate cb_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_;
        static IntPtr id_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_;
        static Delegate cb_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_;
        static IntPtr id_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/quaverio/htmltextview/HtmlTagHandler", ref java_class_handle); }
        }

        /// <summary>
        /// Works with ThresholdType to pick the dispatch in each method below: an exact
        /// HtmlTagHandler calls Java virtually, while a subclass calls the Java implementation
        /// nonvirtually so a managed override that calls its base does not re-enter itself.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(HtmlTagHandler); }
        }

        /// <summary>
        /// Wraps a Java handler that already exists, given its JNI handle; transfer says whether
        /// this wrapper takes over the reference.
        /// </summary>
        protected HtmlTagHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public HtmlTagHandler() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists, so construction stops
            // here.
            if (Handle != IntPtr.Zero)
                return;

            // For a managed subclass, the object is created from the managed type, so the Java
            // peer of that subclass is built instead of the plain Java class.
            if (GetType() != typeof(HtmlTagHandler))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "()V");
                return;
            }

            // SetHandle runs between the start and finish steps, so this managed object holds the
            // new handle before FinishCreateInstance completes construction with the cached
            // constructor ID.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
        }

        /// <summary>
        /// Connector named in HandleTag's Register attribute; it creates the callback delegate the
        /// first time and returns the cached delegate after that.
        /// </summary>
        static Delegate GetHandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_Handler()
        {
            if (cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ == null)
                cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr>(n_HandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_));
            return cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
        }

        /// <summary>
        /// Entry point when Java calls handleTag. Every argument is read with DoNotTransfer, so the
        /// references stay owned by the JNI call. The managed peer's HandleTag then receives the
        /// converted flag, tag text, editable output and reader.
        /// </summary>
        static void n_HandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_(IntPtr jnienv, IntPtr native__this, bool opening, IntPtr native_tag, IntPtr native_output, IntPtr native_reader)
        {
            HtmlTagHandler self = GetObject<HtmlTagHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string tag = JNIEnv.GetString(native_tag, JniHandleOwnership.DoNotTransfer);
            IEditable output = GetObject<IEditable>(native_output, JniHandleOwnership.DoNotTransfer);
            IXMLReader reader = GetObject<IXMLReader>(native_reader, JniHandleOwnership.DoNotTransfer);
            self.HandleTag(opening, tag, output, reader);
        }

        [Register("handleTag", "(ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V", "GetHandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_Handler")]
        public virtual unsafe void HandleTag(bool opening, string tag, IEditable output, IXMLReader reader)
        {
            if (id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ == IntPtr.Zero)
                id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ = JNIEnv.GetMethodID(class_ref, "handleTag", "(ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V");
            // The tag becomes a new Java string that belongs to this method; the finally block
            // deletes it even if the Java call throws.
            IntPtr native_tag = JNIEnv.NewString(tag);
            try
            {
                // Four slots in Java parameter order: opening flag, tag string, output Editable,
                // XML reader. They must match the
                // (ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V signature,
                // or the call receives mismatched values.
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(opening);
                args[1] = new JValue(native_tag);
                args[2] = new JValue(output);
                args[3] = new JValue(reader);
                if (GetType() == ThresholdType)
                {
                    JNIEnv.CallVoidMethod(Handle, id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_, args);
                    return;
                }
                // Subclass path: calls Java's handleTag on ThresholdClass without virtual
                // dispatch. This method ID is looked up on each call here rather than taken from
                // the static field.
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "handleTag", "(ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_tag);
            }
        }

        /// <summary>
        /// Connector for setClickableTableSpan; like the others, it caches its delegate in a static
        /// field on the first call.
        /// </summary>
        static Delegate GetSetClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_Handler()
        {
            if (cb_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_ == null)
                cb_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_));
            return cb_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_;
        }

        /// <summary>
        /// Java-to-managed entry for setClickableTableSpan; it wraps the incoming span without
        /// taking ownership and passes it to the virtual setter.
        /// </summary>
        static void n_SetClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_(IntPtr jnienv, IntPtr native__this, IntPtr native_span)
        {
            HtmlTagHandler self = GetObject<HtmlTagHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            ClickableTableSpan span = GetObject<ClickableTableSpan>(native_span, JniHandleOwnership.DoNotTransfer);
            self.SetClickableTableSpan(span);
        }

        /// <summary>
        /// Passes the span to Java as one argument. No local string is created here, so unlike
        /// HandleTag there is nothing to delete afterwards.
        /// </summary>
        [Register("setClickableTableSpan", "(Lorg/quaverio/htmltextview/ClickableTableSpan;)V", "GetSetClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_Handler")]
        public virtual unsafe void SetClickableTableSpan(ClickableTableSpan span)
        {
            if (id_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_ == IntPtr.Zero)
                id_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_ = JNIEnv.GetMethodID(class_ref, "setClickableTableSpan", "(Lorg/quaverio/htmltextview/ClickableTableSpan;)V");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(span);
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_setClickableTableSpan_Lorg_quaverio_htmltextview_ClickableTableSpan_, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setClickableTableSpan", "(Lorg/quaverio/htmltextview/ClickableTableSpan;)V"), args);
        }

        /// <summary>
        /// Connector for setDrawTableLinkSpan; it builds the delegate once and reuses it.
        /// </summary>
        static Delegate GetSetDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_Handler()
        {
            if (cb_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_ == null)
                cb_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_));
            return cb_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_;
        }

        /// <summary>
        /// Java-to-managed entry for setDrawTableLinkSpan; the span is wrapped with DoNotTransfer,
        /// so the Java caller keeps its reference.
        /// </summary>
        static void n_SetDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_(IntPtr jnienv, IntPtr native__this, IntPtr native_span)
        {
            HtmlTagHandler self = GetObject<HtmlTagHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            DrawTableLinkSpan span = GetObject<DrawTableLinkSpan>(native_span, JniHandleOwnership.DoNotTransfer);
            self.SetDrawTableLinkSpan(span);
        }

        /// <summary>
        /// Works the same way as SetClickableTableSpan: the method ID is cached on the first call,
        /// and a subclass calls the Java setter nonvirtually through a fresh lookup.
        /// </summary>
        [Register("setDrawTableLinkSpan", "(Lorg/quaverio/htmltextview/DrawTableLinkSpan;)V", "GetSetDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_Handler")]
        public virtual unsafe void SetDrawTableLinkSpan(DrawTableLinkSpan span)
        {
            if (id_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_ == IntPtr.Zero)
                id_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_ = JNIEnv.GetMethodID(class_ref, "setDrawTableLinkSpan", "(Lorg/quaverio/htmltextview/DrawTableLinkSpan;)V");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(span);
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_setDrawTableLinkSpan_Lorg_quaverio_htmltextview_DrawTableLinkSpan_, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDrawTableLinkSpan", "(Lorg/quaverio/htmltextview/DrawTableLinkSpan;)V"), args);
        }

        /// <summary>
        /// Only the handle constructor exists, so managed code can wrap a Center received from Java
        /// but cannot create one; the same is true of each nested type below.
        /// </summary>
        [Register("org/quaverio/htmltextview/HtmlTagHandler$Center", DoNotGenerateAcw = true)]
        public class Center : Java.Lang.Object
        {
            protected Center(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Code", DoNotGenerateAcw = true)]
        public class Code : Java.Lang.Object
        {
            protected Code(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Ol", DoNotGenerateAcw = true)]
        public class Ol : Java.Lang.Object
        {
            protected Ol(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Strike", DoNotGenerateAcw = true)]
        public class Strike : Java.Lang.Object
        {
            protected Strike(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>
        /// Wraps the Java nested Table type; it adds no members beyond the handle constructor, so
        /// only Java.Lang.Object members are available on it.
        /// </summary>
        [Register("org/quaverio/htmltextview/HtmlTagHandler$Table", DoNotGenerateAcw = true)]
        public class Table : Java.Lang.Object
        {
            protected Table(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Td", DoNotGenerateAcw = true)]
        public class Td : Java.Lang.Object
        {
            protected Td(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Th", DoNotGenerateAcw = true)]
        public class Th : Java.Lang.Object
        {
            protected Th(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        [Register("org/quaverio/htmltextview/HtmlTagHandler$Tr", DoNotGenerateAcw = true)]
        public class Tr : Java.Lang.Object
        {
            protected Tr(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>
        /// Last of the nested wrappers; like the others, it is registered with DoNotGenerateAcw and
        /// exposes nothing beyond Java.Lang.Object.
        /// </summary>
        [Register("org/quaverio/htmltextview/HtmlTagHandler$Ul", DoNotGenerateAcw = true)]
        public class Ul : Java.Lang.Object
        {
            protected Ul(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }
}
