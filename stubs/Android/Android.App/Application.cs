// Stand-in for Android.App.Application: the process-wide app object; keeps the activity lifecycle listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
  public class Application : Context
  {
    static Context context;
    readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

    public Application()
    {
      context ??= this;
    }

    public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
      context ??= this;
    }

    public static Context Context
    {
      get => context;
      internal set => context = value;
    }

    public override Context ApplicationContext => this;

    /// <summary>
    /// This list is visible only in the stub; Android keeps the registered callbacks private.
    /// </summary>
    public IReadOnlyList<IActivityLifecycleCallbacks> ActivityLifecycleCallbacks => lifecycleCallbacks;

    public virtual void OnCreate()
    {
      context = this;
    }

    public virtual void OnTerminate()
    {
    }

    public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
    {
      // A null or already registered callback is skipped here; Android's own list adds whatever is
      // passed.
      if (callback != null && !lifecycleCallbacks.Contains(callback))
        lifecycleCallbacks.Add(callback);
    }

    public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
    {
      lifecycleCallbacks.Remove(callback);
    }

    public interface IActivityLifecycleCallbacks : IJavaObject
    {
      void OnActivityCreated(Activity activity, Bundle savedInstanceState);

      void OnActivityDestroyed(Activity activity);

      void OnActivityPaused(Activity activity);

      void OnActivityResumed(Activity activity);

      void OnActivitySaveInstanceState(Activity activity, Bundle outState);

      void OnActivityStarted(Activity activity);

      void OnActivityStopped(Activity activity);
    }
  }
}
