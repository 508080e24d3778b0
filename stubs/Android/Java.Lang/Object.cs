// Stand-in for Mono.Android's Java.Lang.Object: the base of every wrapped Java object; here no Java runs behind it.
using System;
using Android.Runtime;

namespace Java.Lang
{
  public class Object : IJavaObject, IDisposable
  {
    IntPtr handle;

    public Object()
    {
    }

    public Object(IntPtr handle, JniHandleOwnership transfer)
    {
      this.handle = handle;
    }

    public IntPtr Handle => handle;

    protected virtual IntPtr ThresholdClass => IntPtr.Zero;

    protected virtual Type ThresholdType => GetType();

    protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
    {
      handle = value;
    }

    public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
    {
      return null;
    }

    public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
    {
      return null;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }
  }
}
