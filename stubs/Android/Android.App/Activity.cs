// Stand-in for Android.App.Activity: a screen; the start program drives its lifecycle methods as Android would.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
  public class Activity : Context
  {
    FragmentManager fragmentManager;

    public Activity()
    {
    }

    public Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public bool IsFinishing { get; private set; }

    public bool IsDestroyed { get; private set; }

    public virtual FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);

    public Intent Intent { get; set; } = new Intent();

    public Application Application => Application.Context as Application;

    /// <summary>
    /// This stub only sets IsFinishing; on Android, Finish also closes the activity, running its
    /// pause, stop and destroy callbacks.
    /// </summary>
    public virtual void Finish()
    {
      IsFinishing = true;
    }

    protected virtual void OnCreate(Bundle savedInstanceState)
    {
      NotifyLifecycle(c => c.OnActivityCreated(this, savedInstanceState));
    }

    protected virtual void OnStart()
    {
      NotifyLifecycle(c => c.OnActivityStarted(this));
    }

    protected virtual void OnResume()
    {
      NotifyLifecycle(c => c.OnActivityResumed(this));
    }

    protected virtual void OnPause()
    {
      NotifyLifecycle(c => c.OnActivityPaused(this));
    }

    protected virtual void OnStop()
    {
      NotifyLifecycle(c => c.OnActivityStopped(this));
    }

    protected virtual void OnRestart()
    {
    }

    protected virtual void OnDestroy()
    {
      IsDestroyed = true;
      NotifyLifecycle(c => c.OnActivityDestroyed(this));
    }

    protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
    }

    public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
    {
    }

    protected virtual void OnApplyThemeResource(Resources.Theme theme, int resid, bool first)
    {
    }

    public virtual void OnBackPressed()
    {
      Finish();
    }

    /// <summary>
    /// Empty here; on Android this starts the activity the intent names and later delivers its
    /// result to OnActivityResult.
    /// </summary>
    public virtual void StartActivityForResult(Intent intent, int requestCode)
    {
    }

    void NotifyLifecycle(Action<Application.IActivityLifecycleCallbacks> call)
    {
      if (Application.Context is Application app)
        foreach (var callback in app.ActivityLifecycleCallbacks.ToArray())
          call(callback);
    }
  }
}
