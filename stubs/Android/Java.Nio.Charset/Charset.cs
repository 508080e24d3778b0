// Stand-in for Java.Nio.Charset.Charset: a named character set.
using System;
using Android.Runtime;

namespace Java.Nio.Charset
{
  public class Charset : Java.Lang.Object
  {
    protected Charset(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    Charset(string name)
    {
      Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// Any name is accepted here; Java's Charset.forName throws for an unsupported one.
    /// </summary>
    public static Charset ForName(string charsetName) => new Charset(charsetName);

    public static Charset DefaultCharset() => new Charset("UTF-8");
  }
}
