// Stand-in for the Android.Runtime types of Mono.Android that the binding uses.
using System;

namespace Android.Runtime;

public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef, TransferGlobalRef }

[AttributeUsage(AttributeTargets.All)]
public sealed class RegisterAttribute(string name) : Attribute
{
    /// <summary>
    /// Signature and connector are dropped here, while Mono.Android keeps them as properties.
    /// </summary>
    public RegisterAttribute(string name, string signature, string connector) : this(name) { }

    public string Name => name;
    public bool DoNotGenerateAcw { get; set; }
}

public interface IJavaObject
{
    IntPtr Handle { get; }
}

public readonly struct JValue
{
    readonly long value;
    public JValue(bool value) => this.value = value ? 1 : 0;
    public JValue(int value) => this.value = value;
    public JValue(IntPtr value) => this.value = (long)value;
    public JValue(IJavaObject value) => this.value = (long)(value?.Handle ?? IntPtr.Zero);
}

public static class JNINativeWrapper
{
    public static Delegate CreateDelegate(Delegate dlg) => dlg;
}
