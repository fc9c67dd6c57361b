// Stand-in for Mono.Android's Java.Lang types: C# peers of Java objects.
using System;
using Android.Runtime;

namespace Java.Lang;

[Register("java/lang/Object", DoNotGenerateAcw = true)]
public class Object : IJavaObject
{
    public Object(IntPtr handle, JniHandleOwnership transfer) => SetHandle(handle, transfer);

    public IntPtr Handle { get; private set; }
    public Class Class => GetObject<Class>(JNIEnv.GetObjectClass(Handle), JniHandleOwnership.TransferLocalRef);
    protected virtual IntPtr ThresholdClass => IntPtr.Zero;
    protected virtual Type ThresholdType => typeof(Object);

    protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
    {
        Handle = value == IntPtr.Zero ? value : JNIEnv.NewGlobalRef(value);
        if (transfer == JniHandleOwnership.TransferLocalRef)
            JNIEnv.DeleteLocalRef(value);
    }

    public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => GetObject<T>(handle, transfer);

    /// <summary>
    /// Each call makes a fresh peer of exactly T through its handle constructor; Mono.Android
    /// reuses a live peer and can choose a more derived type.
    /// </summary>
    public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
        handle == IntPtr.Zero ? null : (T)Activator.CreateInstance(typeof(T), handle, transfer);

    internal IntPtr Call(string name, string signature, params JValue[] args) => JNIEnv.Call(36, Handle, name, signature, args);
    internal int CallInt(string name, string signature, params JValue[] args) => (int)JNIEnv.Call(51, Handle, name, signature, args);
    internal string CallString(string name) => JNIEnv.GetString(Call(name, "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef);
    public override string ToString() => CallString("toString");
}

public sealed class Class(IntPtr handle, JniHandleOwnership transfer) : Object(handle, transfer)
{
    public string Name => CallString("getName");

    public static Class FromType(Type type) => GetObject<Class>(JNIEnv.FindClass(JNIEnv.RegisteredName(type)), JniHandleOwnership.TransferGlobalRef);
}

public class Throwable(string message) : Exception(message);
