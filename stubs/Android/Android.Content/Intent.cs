// Stand-in for Android.Content.Intent, IntentFilter and ActivityFlags: an action with data, flags and extras; here nothing is sent anywhere.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
  [Flags]
  public enum ActivityFlags
  {
    NoHistory = 1073741824,
    SingleTop = 536870912,
    NewTask = 268435456,
    MultipleTask = 134217728,
    ClearTop = 67108864,
    ClearTask = 32768,
  }

  public class Intent : Java.Lang.Object
  {
    public const string ActionView = "android.intent.action.VIEW";
    public const string ActionDial = "android.intent.action.DIAL";

    readonly Dictionary<string, Java.Lang.Object> parcelables = new Dictionary<string, Java.Lang.Object>();

    public Intent()
    {
    }

    public Intent(string action)
    {
      Action = action;
    }

    public Intent(string action, Android.Net.Uri uri)
    {
      Action = action;
      Data = uri;
    }

    /// <summary>
    /// packageContext is ignored, and Component holds the type itself where Android stores a
    /// ComponentName.
    /// </summary>
    public Intent(Context packageContext, Type type)
    {
      Component = type;
    }

    public Intent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public string Action { get; set; }

    public Android.Net.Uri Data { get; set; }

    public Type Component { get; set; }

    public ActivityFlags Flags { get; set; }

    public Intent AddFlags(ActivityFlags flags)
    {
      Flags |= flags;
      return this;
    }

    public Intent SetData(Android.Net.Uri data)
    {
      Data = data;
      return this;
    }

    public Intent PutExtra(string name, IParcelable value)
    {
      parcelables[name] = (Java.Lang.Object)value;
      return this;
    }

    public Java.Lang.Object GetParcelableExtra(string name) => parcelables.TryGetValue(name, out var value) ? value : null;
  }

  public class IntentFilter : Java.Lang.Object
  {
    readonly List<string> actions = new List<string>();

    public IntentFilter()
    {
    }

    public IntentFilter(string action)
    {
      actions.Add(action);
    }

    /// <summary>
    /// Android skips an action already in the filter; here it is added again.
    /// </summary>
    public void AddAction(string action) => actions.Add(action);

    public bool HasAction(string action) => actions.Contains(action);
  }

  public abstract class BroadcastReceiver : Java.Lang.Object
  {
    public abstract void OnReceive(Context context, Intent intent);
  }
}
