// Stand-in for Java.Interop's JniObjectReference: a JNI reference; here no Java runs, so handles are what they were given.
using System;

namespace Java.Interop
{
  public enum JniObjectReferenceType
  {
    Invalid = 0,
    Local = 1,
    Global = 2,
    WeakGlobal = 3,
  }

  public struct JniObjectReference
  {
    public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid)
    {
      Handle = handle;
      Type = type;
    }

    public IntPtr Handle { get; }

    public JniObjectReferenceType Type { get; }

    public bool IsValid => Handle != IntPtr.Zero;
  }
}
