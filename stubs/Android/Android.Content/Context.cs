// Stand-in for Android.Content.Context: the app's environment (resources, package, services); device queries answer plainly.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
  public class Context : Java.Lang.Object
  {
    static readonly Resources sharedResources = new Resources();
    static readonly PackageManager sharedPackageManager = new PackageManager();

    public Context()
    {
    }

    public Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public virtual Context ApplicationContext => Android.App.Application.Context ?? this;

    public virtual Resources Resources => sharedResources;

    public virtual PackageManager PackageManager => sharedPackageManager;

    public virtual string PackageName => "com.bridelor.app";

    public virtual void StartActivity(Intent intent)
    {
    }

    public virtual void StartActivity(Type type)
    {
    }
  }
}
