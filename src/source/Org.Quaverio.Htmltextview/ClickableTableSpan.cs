/*
 * Abstract C# peer of a registered Java class; its only constructor wraps an existing Java
 * reference and passes ownership on to the base.
 */
using System;
using Android.Runtime;

namespace Org.Quaverio.Htmltextview
{
    [Register("org/quaverio/htmltextview/ClickableTableSpan", DoNotGenerateAcw = true)]
    public abstract class ClickableTableSpan : Java.Lang.Object
    {
        protected ClickableTableSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
