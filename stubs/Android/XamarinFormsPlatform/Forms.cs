// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init installs the headless platform services and registers the app's assemblies.
using System.Threading;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
  public static class Forms
  {
    public static bool IsInitialized { get; private set; }

    /// <summary>The activity Init was called with (renderers are created with it).</summary>
    public static global::Android.Content.Context Context { get; private set; }

    public static void Init(Activity activity, Bundle bundle)
    {
      // The calling thread is the main thread: awaits resume through its queue.
      SynchronizationContext.SetSynchronizationContext(MainThread.Context);
      Context = activity;

      Device.PlatformServices = new AndroidPlatformServices(activity);
      Device.Info = new PhoneDeviceInfo();
      Device.SetIdiom(TargetIdiom.Phone);
      Device.SetFlowDirection(FlowDirection.LeftToRight);
      DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();

      // Finds [assembly: ExportRenderer], [assembly: ExportEffect] and [assembly: Dependency].
      Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
      IsInitialized = true;
    }

    /// <summary>A portrait phone: 1080 x 1920 pixels at density 3.</summary>
    class PhoneDeviceInfo : DeviceInfo
    {
      public override Size PixelScreenSize => new Size(1080, 1920);

      public override Size ScaledScreenSize => new Size(360, 640);

      public override double ScalingFactor => 3;
    }

    /// <summary>The system styles Application asks for; nothing is drawn, so they are empty.</summary>
    class SystemResourcesProvider : ISystemResourcesProvider
    {
      public IResourceDictionary GetSystemResources()
      {
        return new ResourceDictionary();
      }
    }
  }
}
