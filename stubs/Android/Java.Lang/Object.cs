// Stand-in for Mono.Android's Java.Lang.Object: the base of every wrapped Java object; here no Java runs behind it.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
  [Register("java/lang/Object", DoNotGenerateAcw = true)]
  public class Object : IJavaObject, IJavaPeerable, IDisposable
  {
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
    IntPtr handle;

    public Object()
    {
    }

    public Object(IntPtr handle, JniHandleOwnership transfer)
    {
      this.handle = handle;
    }

    public IntPtr Handle => handle;

    public virtual JniPeerMembers JniPeerMembers => _members;

    public JniObjectReference PeerReference => new JniObjectReference(handle);

    protected virtual IntPtr ThresholdClass => IntPtr.Zero;

    protected virtual Type ThresholdType => GetType();

    protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
    {
      handle = value;
    }

    // A null handle is a Java null; no other handles exist here.
    public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
    {
      return null;
    }

    public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
    {
      return null;
    }

    /// <summary>
    /// Reference equality here; Mono.Android's Equals(Java.Lang.Object) calls the Java object's
    /// equals method.
    /// </summary>
    public virtual bool Equals(Object obj)
    {
      return ReferenceEquals(this, obj);
    }

    public override bool Equals(object obj)
    {
      return obj is Object other ? Equals(other) : false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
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
