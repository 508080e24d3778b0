// Stand-in for Mono.Android's Android.Runtime.IJavaObject: a managed wrapper of a Java object.
using System;

namespace Android.Runtime
{
  public interface IJavaObject : IDisposable
  {
    IntPtr Handle { get; }
  }
}
