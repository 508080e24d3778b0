// Stand-in for Android.OS.Bundle: saved state handed to lifecycle methods; nothing is saved here.
using System;
using Android.Runtime;

namespace Android.OS
{
  public class Bundle : Java.Lang.Object
  {
    public Bundle()
    {
    }

    public Bundle(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
  }
}
