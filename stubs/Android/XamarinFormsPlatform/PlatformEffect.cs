// Stand-in for Xamarin.Forms.Platform.Android.PlatformEffect: an effect on an Android view; attached only when a renderer exists, so never headlessly.
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
  public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
  {
  }
}
