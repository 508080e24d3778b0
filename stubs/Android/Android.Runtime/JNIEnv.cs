// Stand-in for Mono.Android's JNIEnv: JNI helpers. No Java runs here: new references are null handles and
// reading a null handle gives null, as reading a Java null would.
using System;
using Java.Interop;

namespace Android.Runtime
{
  public struct JValue
  {
    public JValue(IntPtr value)
    {
      Value = value;
    }

    public IntPtr Value { get; }
  }

  public static class JNIEnv
  {
    public static IntPtr Handle => IntPtr.Zero;

    public static IntPtr NewString(string text) => IntPtr.Zero;

    public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;

    public static void DeleteLocalRef(IntPtr jobject)
    {
    }

    public static void DeleteGlobalRef(IntPtr jobject)
    {
    }

    public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

    public static IntPtr ToJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

    public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

    public static T[] GetArray<T>(IntPtr array_ptr) => null;

    public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;

    /// <summary>
    /// dest is left as it was; with a real JNI array the elements would be copied.
    /// </summary>
    public static void CopyArray<T>(IntPtr src, T[] dest)
    {
    }

    public static void CopyArray<T>(T[] src, IntPtr dest)
    {
    }

    public static string GetJniName(Type type)
    {
      foreach (RegisterAttribute register in type.GetCustomAttributes(typeof(RegisterAttribute), false))
        return register.Name;
      // Types without a Register attribute get java/lang/Object here; Mono.Android derives a name
      // from the type.
      return "java/lang/Object";
    }

    public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string sig) => IntPtr.Zero;

    public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => IntPtr.Zero;

    public static IntPtr FindClass(string classname) => IntPtr.Zero;

    public static IntPtr StartCreateInstance(string jniClassName, string constructorSignature, params JValue[] constructorParameters) => IntPtr.Zero;

    public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;

    public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
    {
    }
  }

  public static class JNINativeWrapper
  {
    // Java never calls back here, so the delegate is handed back as it is.
    public static Delegate CreateDelegate(Delegate dlg) => dlg;
  }
}
