// Stand-in for Android.OS (Build, BuildVersionCodes, IParcelable, Handler, Message, Environment): the device reports Android 10 (Q).
using System;

namespace Android.OS
{
  public enum BuildVersionCodes
  {
    Base = 1,
    IceCreamSandwich = 14,
    JellyBean = 16,
    Kitkat = 19,
    Lollipop = 21,
    M = 23,
    N = 24,
    O = 26,
    P = 28,
    Q = 29,
    R = 30,
  }

  public static class Build
  {
    public static string Manufacturer => "Google";

    public static string Model => "Android SDK built for x86_64";

    public static class VERSION
    {
      public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;

      public static string Release => "10";
    }
  }

  public interface IParcelable : Android.Runtime.IJavaObject
  {
  }

  public class Handler : Java.Lang.Object
  {
  }

  public class Message : Java.Lang.Object
  {
    public int What { get; set; }
  }

  public class Environment : Java.Lang.Object
  {
  }
}
