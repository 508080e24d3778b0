// Stand-in for Mono.Android's manifest attributes ([Activity], [Application], [Service], [IntentFilter]): they only mark classes here.
using System;
using Android.Content.PM;

namespace Android.App
{
  /// <summary>
  /// Nothing reads these attributes here. In Xamarin.Android the build turns them into manifest
  /// entries.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public sealed class ActivityAttribute : Attribute
  {
    public string Label { get; set; }

    public string Theme { get; set; }

    public string Icon { get; set; }

    public bool MainLauncher { get; set; }

    public LaunchMode LaunchMode { get; set; }

    public ConfigChanges ConfigurationChanges { get; set; }

    public ScreenOrientation ScreenOrientation { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public sealed class ApplicationAttribute : Attribute
  {
    public string Label { get; set; }

    public string Theme { get; set; }

    public string Icon { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
  public sealed class ServiceAttribute : Attribute
  {
    public bool Exported { get; set; }

    public string Name { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
  public sealed class IntentFilterAttribute : Attribute
  {
    public IntentFilterAttribute(string[] actions)
    {
      Actions = actions;
    }

    public string[] Actions { get; }

    public string[] Categories { get; set; }
  }
}
