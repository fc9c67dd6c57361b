// Stand-in for Mono.Android's JNIEnv: real JNI into a JVM started in this process, the *.jar files beside the app as class path.
// Each JNI function is called through one shape: arguments go in registers, where unused ones are ignored.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Android.Runtime;

public static unsafe class JNIEnv
{
    static nint vm;
    [ThreadStatic] static nint env;

    static nint Raw(int index, nint a = 0, nint b = 0, nint c = 0, nint d = 0)
    {
        // Mono.Android works inside a runtime that already has an environment for the thread; here
        // the first call on each thread starts the JVM, or attaches the thread to it, and keeps
        // that thread's env.
        if (env == 0)
            lock (typeof(JNIEnv))
            {
                nint attached;
                if (vm == 0)
                    CreateJavaVM(&attached);
                else
                    ((delegate* unmanaged<nint, nint*, nint, int>)(*(nint**)vm)[4])(vm, &attached, 0);
                env = attached;
            }
        return ((delegate* unmanaged<nint, nint, nint, nint, nint, nint>)(*(nint**)env)[index])(env, a, b, c, d);
    }

    // libjvm.so is found from the java on the PATH.
    static void CreateJavaVM(nint* e)
    {
        var java = new FileInfo(Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => d + "/java").First(File.Exists));
        string home = Path.GetDirectoryName(Path.GetDirectoryName(java.ResolveLinkTarget(true)?.FullName ?? java.FullName));
        var create = (delegate* unmanaged<nint*, nint*, long*, int>)NativeLibrary.GetExport(NativeLibrary.Load(home + "/lib/server/libjvm.so"), "JNI_CreateJavaVM");
        long* option = stackalloc long[] { Marshal.StringToCoTaskMemUTF8("-Djava.class.path=" + string.Join(":", Directory.GetFiles(AppContext.BaseDirectory, "*.jar"))), 0 };
        long* args = stackalloc long[] { 0x00010008 | (1L << 32), (long)option, 1 };
        fixed (nint* created = &vm)
            if (create(created, e, args) != 0)
                throw new InvalidOperationException("JNI_CreateJavaVM failed");
    }

    // Raises a pending Java exception as a .NET one.
    static nint J(int index, nint a = 0, nint b = 0, nint c = 0, nint d = 0)
    {
        // A pending Java exception is cleared and raised as a plain Java.Lang.Throwable that
        // carries only its toString text, while Mono.Android raises a managed type mapped from the
        // Java exception's class.
        nint result = Raw(index, a, b, c, d), thrown = Raw(15);
        if (thrown == 0)
            return result;
        Raw(17);
        throw new Java.Lang.Throwable(GetString(Call(36, thrown, "toString", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef));
    }

    static nint Id(int index, nint kls, string name, string signature)
    {
        fixed (byte* n = Encoding.UTF8.GetBytes(name + "\0"), s = Encoding.UTF8.GetBytes(signature + "\0"))
            return J(index, kls, (nint)n, (nint)s);
    }

    internal static nint Call(int index, nint handle, string name, string signature, params JValue[] args)
    {
        fixed (JValue* a = args)
            return J(index, handle, GetMethodID(GetObjectClass(handle), name, signature), (nint)a);
    }

    internal static nint FindClass(string classname)
    {
        nint kls = 0;
        return FindClass(classname, ref kls);
    }

    internal static nint NewObject(string classname, string signature, params JValue[] args)
    {
        nint kls = FindClass(classname);
        fixed (JValue* a = args)
            return J(30, kls, GetMethodID(kls, "<init>", signature), (nint)a);
    }

    internal static string RegisteredName(Type type) => type.GetCustomAttribute<RegisterAttribute>(false)?.Name ?? RegisteredName(type.BaseType);

    internal static T[] GetArray<T>(nint array) where T : class, IJavaObject =>
        Enumerable.Range(0, (int)J(171, array)).Select(i => Java.Lang.Object.GetObject<T>(J(173, array, i), JniHandleOwnership.TransferLocalRef)).ToArray();

    public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
    {
        if (cachedJniClassHandle == 0)
            fixed (byte* n = Encoding.UTF8.GetBytes(classname + "\0"))
                cachedJniClassHandle = NewGlobalRef(J(6, (nint)n));
        return cachedJniClassHandle;
    }

    public static IntPtr NewGlobalRef(IntPtr jobject) => J(21, jobject);
    public static void DeleteLocalRef(IntPtr jobject) => J(23, jobject);
    public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? 0 : J(25, value.Handle);
    public static IntPtr GetObjectClass(IntPtr jobject) => J(31, jobject);
    public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Id(33, kls, name, signature);
    public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => Id(113, kls, name, signature);

    // As on a device: allocated, then constructed; a C# subclass gets its nearest registered Java class.
    public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => J(27, jclass);
    public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId) => J(27, jclass);
    public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) => J(27, FindClass(RegisteredName(type)));
    public static IntPtr StartCreateInstance(Type type, string jniCtorSignature) => J(27, FindClass(RegisteredName(type)));

    public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
        CallNonvirtualVoidMethod(instance, jclass, constructorId, constructorParameters);

    public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId) => CallNonvirtualVoidMethod(instance, jclass, constructorId, null);

    public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) =>
        CallNonvirtualVoidMethod(instance, GetObjectClass(instance), GetMethodID(GetObjectClass(instance), "<init>", jniCtorSignature), constructorParameters);

    public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature) => FinishCreateInstance(instance, jniCtorSignature, null);

    public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => J(36, jobject, jmethod, (nint)parms);
    public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => J(63, jobject, jmethod, (nint)parms);
    public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => J(116, jclass, jmethod, (nint)parms);
    public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => J(66, jobject, jclass, jmethod, (nint)parms);
    public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => J(93, jobject, jclass, jmethod, (nint)parms);

    public static IntPtr NewString(string text)
    {
        fixed (char* s = text)
            return text == null ? 0 : J(163, (nint)s, text.Length);
    }

    public static string GetString(IntPtr value, JniHandleOwnership transfer)
    {
        if (value == 0)
            return null;
        char* chars = (char*)J(165, value);
        string text = new string(chars, 0, (int)J(164, value));
        J(166, value, (nint)chars);
        if (transfer == JniHandleOwnership.TransferLocalRef)
            DeleteLocalRef(value);
        return text;
    }
}
