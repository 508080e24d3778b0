// Stand-in for Android.OS.Bundle: a string-keyed bag of values.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
  public class Bundle : Java.Lang.Object
  {
    readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public Bundle()
    {
    }

    public Bundle(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public ICollection<string> KeySet() => values.Keys;

    public bool ContainsKey(string key) => values.ContainsKey(key);

    public void PutString(string key, string value) => values[key] = value;

    public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;

    public void PutInt(string key, int value) => values[key] = value;

    public int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;

    public void PutBoolean(string key, bool value) => values[key] = value;

    public bool GetBoolean(string key) => values.TryGetValue(key, out var v) && v is bool b && b;
  }
}
