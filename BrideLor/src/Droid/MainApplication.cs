/*
 * Application class that initialises Xamarin.Essentials and the MelraRix Insert SDK at startup,
 * using a key from AppConfiguration. Through lifecycle callbacks it keeps CrossCurrentActivity
 * pointed at the most recently created, started or resumed activity.
 */
using Java.Lang;
using Android.App;
using Android.OS;
using Plugin.CurrentActivity;
using Android.Runtime;
using BrideLor.Configuration;
using MelraRix;

namespace BrideLor.Droid
{
	[Application]
	public class MainApplication : Application, Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// The runtime uses the (IntPtr, JniHandleOwnership) constructor to create this managed
		/// object for its Java peer.
		/// </summary>
		public MainApplication(System.IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
		{

		}

		public override void OnCreate()
		{
			base.OnCreate();
			// Essentials is initialised first so later code in the process can rely on it.
			Xamarin.Essentials.Platform.Init(this);

			var pendoKey = AppConfiguration.Instance.PendoKey_Android;
			MelraRix.Insert.InitSDK(this, pendoKey, "paycormobile", null);

			// Registering itself makes the callbacks below run for every activity in this process.
			RegisterActivityLifecycleCallbacks(this);
		}

		public override void OnTerminate()
		{
			base.OnTerminate();

			UnregisterActivityLifecycleCallbacks(this);
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityDestroyed(Activity activity)
		{

		}

		public void OnActivityPaused(Activity activity)
		{

		}

		public void OnActivityResumed(Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{

		}

		public void OnActivityStarted(Activity activity)
		{
			CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityStopped(Activity activity)
		{

		}
	}
}
