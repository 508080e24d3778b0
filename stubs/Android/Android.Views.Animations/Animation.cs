// Stand-in for Android.Views.Animations: animations keep their settings; nothing is animated.
namespace Android.Views.Animations
{
  public abstract class Animation : Java.Lang.Object
  {
    public long Duration { get; set; }

    public bool FillAfter { get; set; }
  }

  public class AlphaAnimation : Animation
  {
    public AlphaAnimation(float fromAlpha, float toAlpha)
    {
      FromAlpha = fromAlpha;
      ToAlpha = toAlpha;
    }

    public float FromAlpha { get; }

    public float ToAlpha { get; }
  }
}
