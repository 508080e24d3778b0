/*
 * Android push registration: records whether notifications are enabled for the app, marks that
 * registration was attempted, and asks MyFirebaseIIDService to handle a token refresh, always
 * reporting true.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Support.V4.App;
using BrideLor;
using BrideLor.Droid;
using BrideLor.Droid.Helpers;
using Xamarin.Forms;

[assembly: Dependency(typeof(PushNotificationsDependencyService))]
namespace BrideLor.Droid
{
	public class PushNotificationsDependencyService : IPushNotifications
	{
		public Task<bool> RegisterForNotifications()
		{
			// Called only for its side effect of updating Settings.DeviceNotificationsEnabled; the
			// returned value is not used here.
			AreDeviceLevelNotificationsAllowed();
			Settings.AttemptedPush = true;
			new MyFirebaseIIDService().OnTokenRefresh();
			return Task.FromResult<bool>(true);
		}

		public bool AreDeviceLevelNotificationsAllowed()
		{
			if (NotificationManagerCompat.From(Android.App.Application.Context).AreNotificationsEnabled())
			{
				Settings.DeviceNotificationsEnabled = true;
				return Settings.DeviceNotificationsEnabled;
			}
			else
			{
				Settings.DeviceNotificationsEnabled = false;
				return Settings.DeviceNotificationsEnabled;
			}
		}
	}
}
