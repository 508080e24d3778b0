/*
 * Registered with the Xamarin.Forms DependencyService. LoadWebView opens the given URL in an
 * external app through an ACTION_VIEW intent started from the current activity, not inside the
 * app.
 */
using Android.Content;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(BrideLor.Droid.BenefitsResourceDependencyService))]
namespace BrideLor.Droid
{
    public class BenefitsResourceDependencyService : IBenefitsResource, IWebView
    {
        public void LoadWebView(string url)
        {
            Uri webpage = Uri.Parse(url);
            Intent launchBrowser = new Intent(Intent.ActionView, webpage);
            MainActivity.CurrentActivity.StartActivity(launchBrowser);
        }
    }
}
