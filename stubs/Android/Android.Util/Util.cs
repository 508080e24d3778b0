// Stand-in for Android.Util (Log, IAttributeSet, Pair, SparseArray, TypedValue): log lines go to standard error.
using System;
using Android.Runtime;

namespace Android.Util
{
  public interface IAttributeSet : IJavaObject
  {
  }

  public enum LogPriority
  {
    Verbose = 2,
    Debug = 3,
    Info = 4,
    Warn = 5,
    Error = 6,
    Assert = 7,
  }

  public static class Log
  {
    public static int Debug(string tag, string msg) => Write("D", tag, msg);

    public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));

    public static int Info(string tag, string msg) => Write("I", tag, msg);

    public static int Warn(string tag, string msg) => Write("W", tag, msg);

    public static int Error(string tag, string msg) => Write("E", tag, msg);

    public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));

    static int Write(string level, string tag, string msg)
    {
      Console.Error.WriteLine($"{level}/{tag}: {msg}");
      // Returns 0 here, whereas the Android Log methods return the number of bytes written.
      return 0;
    }
  }

  public class Pair : Java.Lang.Object
  {
    public Pair(Java.Lang.Object first, Java.Lang.Object second)
    {
      First = first;
      Second = second;
    }

    public Pair(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public Java.Lang.Object First { get; }

    public Java.Lang.Object Second { get; }
  }

  public class SparseArray : Java.Lang.Object
  {
    readonly System.Collections.Generic.SortedDictionary<int, Java.Lang.Object> items = new System.Collections.Generic.SortedDictionary<int, Java.Lang.Object>();

    public SparseArray()
    {
    }

    public SparseArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public int Size() => items.Count;

    public Java.Lang.Object Get(int key) => items.TryGetValue(key, out var value) ? value : null;

    public void Put(int key, Java.Lang.Object value) => items[key] = value;
  }

  public enum ComplexUnitType
  {
    Px = 0,
    Dip = 1,
    Sp = 2,
    Pt = 3,
    In = 4,
    Mm = 5,
  }

  public static class TypedValue
  {
    public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
    {
      switch (unit)
      {
        case ComplexUnitType.Dip: return value * metrics.Density;
        case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
        case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
        case ComplexUnitType.In: return value * metrics.Xdpi;
        case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
        // A unit outside the listed ones returns the value unchanged here, whereas Android returns
        // 0 for it.
        default: return value;
      }
    }
  }
}
