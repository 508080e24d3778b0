using System;
using System.Net;
using System.Threading.Tasks;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Gets what is needed to open the scheduling app: whether it is installed, and a single
    /// sign-on token for the "ximble" partner.
    /// </summary>
    public static class XimbleHelper
    {
        private const string ximblePartnerName = "ximble";

        /// <summary>
        /// Calls onSuccess with the launcher view model, on the main thread, or onError with the
        /// failure. The activity indicator is shown while the token is fetched and hidden before
        /// onSuccess; onError hides it itself.
        /// </summary>
        public static async Task GetXimbleAppLauncherInformation(Action<XimbleViewModel> onSuccess, Action<Exception> onError)
        {
            var activityIndicator = DependencyService.Get<IActivityIndicator>();
            try
            {
                var appHandler = DependencyService.Get<IAppHandler>();
                Util.Instance.IsXimbleAppInstalled = appHandler != null && await appHandler.IsAppInstalled(AppConstants.XimbleUriScheme);

                activityIndicator?.ShowActivityIndicator();
                var response = await ServiceFactory.CreateSSOByPartnerService().GetSSOByPartner(ximblePartnerName);
                var body = response?.Content == null ? null : await response.Content.ReadAsStringAsync();
                if (response?.StatusCode != HttpStatusCode.OK || string.IsNullOrWhiteSpace(body))
                {
                    throw new Exception($"Ximble sign-on failed with status {response?.StatusCode}");
                }

                // The body can arrive as a quoted JSON string.
                Util.Instance.XimbleToken = body.Trim().Trim('"');
                var viewModel = new XimbleViewModel(Util.Instance.IsXimbleAppInstalled);

                Device.BeginInvokeOnMainThread(() =>
                {
                    activityIndicator?.HideActivityIndicator();
                    onSuccess?.Invoke(viewModel);
                });
            }
            catch (Exception exception)
            {
                Device.BeginInvokeOnMainThread(() => onError?.Invoke(exception));
            }
        }
    }
}
