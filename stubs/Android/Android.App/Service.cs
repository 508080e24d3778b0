// Stand-in for Android.App.Service: a background component; it is a Context like the app.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
  public abstract class Service : ContextWrapper
  {
    protected Service()
    {
    }

    protected Service(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public Application Application => Application.Context as Application;

    public virtual void OnCreate()
    {
    }

    public virtual void OnDestroy()
    {
    }
  }
}
