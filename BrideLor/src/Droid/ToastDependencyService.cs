using Android.App;
using Android.Widget;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(ToastDependencyService))]
namespace BrideLor.Droid
{
	/// <summary>
	/// Shows the app's short confirmations and errors as Android toasts.
	/// </summary>
	public class ToastDependencyService : IToast
	{
		public void ShowToast(string toastMessage, bool isSuccess, bool isSingleLine = true)
		{
			Toast.MakeText(Android.App.Application.Context, toastMessage, isSingleLine ? ToastLength.Short : ToastLength.Long).Show();
		}
	}
}
