// Stand-in for Java.Interop's JniArgumentValue: one argument of a JNI call.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
  [StructLayout(LayoutKind.Explicit)]
  public struct JniArgumentValue
  {
    [FieldOffset(0)] readonly bool z;
    [FieldOffset(0)] readonly int i;
    [FieldOffset(0)] readonly long j;
    [FieldOffset(0)] readonly float f;
    [FieldOffset(0)] readonly double d;
    [FieldOffset(0)] readonly IntPtr l;

    public JniArgumentValue(bool value) : this() { z = value; }

    public JniArgumentValue(sbyte value) : this() { i = value; }

    public JniArgumentValue(char value) : this() { i = value; }

    public JniArgumentValue(short value) : this() { i = value; }

    public JniArgumentValue(int value) : this() { i = value; }

    public JniArgumentValue(long value) : this() { j = value; }

    public JniArgumentValue(float value) : this() { f = value; }

    public JniArgumentValue(double value) : this() { d = value; }

    public JniArgumentValue(IntPtr value) : this() { l = value; }

    public JniArgumentValue(JniObjectReference value) : this() { l = value.Handle; }
  }
}
