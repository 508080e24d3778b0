// Stand-in for Android.Content.Intent: an action with data and extras; here nothing is sent anywhere.
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
  public class Intent : Java.Lang.Object
  {
    public Intent()
    {
    }

    public Intent(string action)
    {
      Action = action;
    }

    public Intent(Context packageContext, Type type)
    {
      Component = type;
    }

    public Intent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public string Action { get; set; }

    public Type Component { get; set; }

    public Bundle Extras { get; private set; }

    public Intent PutExtra(string name, string value)
    {
      (Extras ??= new Bundle()).PutString(name, value);
      return this;
    }

    public Intent PutExtra(string name, int value)
    {
      (Extras ??= new Bundle()).PutInt(name, value);
      return this;
    }

    public Intent PutExtra(string name, bool value)
    {
      (Extras ??= new Bundle()).PutBoolean(name, value);
      return this;
    }

    public string GetStringExtra(string name) => Extras?.GetString(name);
  }
}
