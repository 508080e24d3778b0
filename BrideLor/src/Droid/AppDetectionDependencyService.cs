/*
 * Android implementation of the app-handler interface. It checks whether another app is installed
 * by asking the current main activity. It launches that app through a custom-scheme view intent
 * carrying the stored token and client id, and wraps each result in an already-completed task.
 */
using System;
using Android.Content;
using BrideLor.Droid;
using System.Threading.Tasks;
using Android.Net;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(AppDetectionDependencyService))]
namespace BrideLor.Droid
{
	public class AppDetectionDependencyService : IAppHandler
	{
		public Task<bool> IsAppInstalled(string uri)
        {
            return Task.FromResult(MainActivity.CurrentActivity.IsAppInstalled(uri));
        }

		public Task<bool> LaunchApp(string uri)
		{
			bool success = false;
			try
            {
                var runtimeURI = $"ximbleandroid:/perform?id_token={Util.Instance.XimbleToken}&clientId={Util.Instance.AuthResult.CurrentClientId}";
                var intent = new Intent(Intent.ActionView);
				// NewTask lets the target app start in its own task rather than inside this app's
				// back stack.
				intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse(runtimeURI));
				MainActivity.CurrentActivity.StartActivity(intent);
				success = true;
			}
			catch (Exception)
			{
				success = false;
			}
			// Any exception while parsing the URI or starting the activity, such as no app
			// handling the scheme, is turned into false instead of propagating.
			return Task.FromResult(success);
		}
	}
}
