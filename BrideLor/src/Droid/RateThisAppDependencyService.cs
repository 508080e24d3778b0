// The head's IRateThisApp: opens the app's store page.
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(BrideLor.Droid.RateThisAppDependencyService))]
namespace BrideLor.Droid
{
	public class RateThisAppDependencyService : IRateThisApp
	{
		/// <summary>
		/// Opens the Play Store page through ACTION_VIEW, where the user can rate the app.
		/// </summary>
		public void ShowRateThisApp()
		{
			var storePage = Android.Net.Uri.Parse(AppConstants.AndroidPlayStoreUrl);
			MainActivity.CurrentActivity.StartActivity(new Intent(Intent.ActionView, storePage));
		}
	}
}
