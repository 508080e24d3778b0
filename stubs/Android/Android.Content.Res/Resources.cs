// Stand-in for Android.Content.Res.Resources: the app's resources; only display metrics and themes here.
using Android.Util;

namespace Android.Content.Res
{
  public class Resources : Java.Lang.Object
  {
    public static Resources System { get; } = new Resources();

    public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

    public class Theme : Java.Lang.Object
    {
      public void ApplyStyle(int resId, bool force)
      {
      }
    }
  }
}
