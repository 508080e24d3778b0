// Stand-in for Android.Util.DisplayMetrics: a 1080x1920 px screen at density 3.
using Android.Runtime;

namespace Android.Util
{
  /// <summary>
  /// Android's DisplayMetrics starts every field at zero.
  /// </summary>
  public class DisplayMetrics : Java.Lang.Object
  {
    public int WidthPixels { get; set; } = 1080;

    public int HeightPixels { get; set; } = 1920;

    public float Density { get; set; } = 3f;

    public float ScaledDensity { get; set; } = 3f;

    public int DensityDpi { get; set; } = 480;

    public float Xdpi { get; set; } = 480f;

    public float Ydpi { get; set; } = 480f;
  }
}
