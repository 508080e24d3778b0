// Stand-in for Android.Content.Context: the app's environment (resources, package, assets); device queries answer plainly.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
  public class Context : Java.Lang.Object
  {
    internal const string AppPackageName = "com.zallaria.BrideLor";

    static readonly Resources sharedResources = new Resources();
    static readonly PackageManager sharedPackageManager = new PackageManager();
    static readonly AssetManager sharedAssets = new AssetManager();
    static readonly List<Intent> startedActivities = new List<Intent>();

    public Context()
    {
    }

    public Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    // Intents passed to StartActivity, oldest first (nothing runs them here).
    public static IReadOnlyList<Intent> StartedActivities => startedActivities;

    public virtual Context ApplicationContext => Android.App.Application.Context ?? this;

    public virtual Resources Resources => sharedResources;

    public virtual PackageManager PackageManager => sharedPackageManager;

    public virtual AssetManager Assets => sharedAssets;

    public virtual string PackageName => AppPackageName;

    /// <summary>
    /// Android throws when a context that is not an activity starts one without NewTask; there is
    /// no such check here.
    /// </summary>
    public virtual void StartActivity(Intent intent)
    {
      if (intent == null)
        throw new ArgumentNullException(nameof(intent));
      startedActivities.Add(intent);
    }

    public virtual void StartActivity(Type type)
    {
      StartActivity(new Intent(this, type));
    }
  }

  public class ContextWrapper : Context
  {
    public ContextWrapper()
    {
    }

    public ContextWrapper(Context baseContext)
    {
      BaseContext = baseContext;
    }

    public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public Context BaseContext { get; }
  }
}
