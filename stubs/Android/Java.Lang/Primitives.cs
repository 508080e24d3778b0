// Stand-in for Mono.Android's Java.Lang boxed values (String, Boolean, Integer, Long), Java.Lang.Enum, Class and ICharSequence.
using System;
using Android.Runtime;

namespace Java.Lang
{
  public interface ICharSequence : IJavaObject
  {
  }

  public sealed class String : Object, ICharSequence
  {
    readonly string value;

    public String(string value)
    {
      this.value = value;
    }

    public override string ToString() => value;
  }

  public sealed class Boolean : Object
  {
    public static readonly Boolean False = new Boolean(false);

    public static readonly Boolean True = new Boolean(true);

    readonly bool value;

    public Boolean(bool value)
    {
      this.value = value;
    }

    /// <summary>
    /// No Java value is read here, so a Boolean made from a handle holds false, and Integer and
    /// Long below likewise hold 0.
    /// </summary>
    public Boolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public bool BooleanValue() => value;

    public override bool Equals(Object obj) => obj is Boolean other && other.value == value;

    /// <summary>
    /// Gives 1 or 0, where Java's Boolean.hashCode gives 1231 or 1237.
    /// </summary>
    public override int GetHashCode() => value.GetHashCode();

    public override string ToString() => value ? "true" : "false";

    public static explicit operator bool(Boolean value) => value.value;
  }

  public sealed class Integer : Object
  {
    readonly int value;

    public Integer(int value)
    {
      this.value = value;
    }

    public Integer(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public int IntValue() => value;

    public override bool Equals(Object obj) => obj is Integer other && other.value == value;

    public override int GetHashCode() => value;

    public override string ToString() => value.ToString();

    public static explicit operator int(Integer value) => value.value;
  }

  public sealed class Long : Object
  {
    readonly long value;

    public Long(long value)
    {
      this.value = value;
    }

    public Long(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public long LongValue() => value;

    public override bool Equals(Object obj) => obj is Long other && other.value == value;

    public override int GetHashCode() => value.GetHashCode();

    public override string ToString() => value.ToString();

    public static explicit operator long(Long value) => value.value;
  }

  public sealed class Class : Object
  {
    public Class(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
  }

  public abstract class Enum : Object
  {
    protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
  }

  public interface IComparable : IJavaObject
  {
    int CompareTo(Object o);
  }
}
