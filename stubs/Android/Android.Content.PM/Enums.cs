// Stand-in for Android.Content.PM manifest enums (LaunchMode, ConfigChanges, ScreenOrientation).
using System;

namespace Android.Content.PM
{
  public enum LaunchMode
  {
    Multiple = 0,
    SingleTop = 1,
    SingleTask = 2,
    SingleInstance = 3,
  }

  [Flags]
  public enum ConfigChanges
  {
    Mcc = 1,
    Mnc = 2,
    Locale = 4,
    Touchscreen = 8,
    Keyboard = 16,
    KeyboardHidden = 32,
    Navigation = 64,
    Orientation = 128,
    ScreenLayout = 256,
    UiMode = 512,
    ScreenSize = 1024,
  }

  public enum ScreenOrientation
  {
    Unspecified = -1,
    Landscape = 0,
    Portrait = 1,
    User = 2,
    Behind = 3,
    Sensor = 4,
  }
}

namespace Android.Content.PM
{
  // Result of a permission request.
  public enum Permission
  {
    Denied = -1,
    Granted = 0,
  }
}
