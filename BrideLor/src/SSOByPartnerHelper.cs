/*
 * Requests a single sign-on URL for a partner feature and opens it in the platform web view, with
 * a busy indicator shown while the request runs. NavigateTo stores the feature in a static field
 * and maps it to a partner name. It then calls the service. A 200 response with a non-blank body
 * is deserialized into a URL and passed to LoadWebView. Any other outcome goes to HandleError,
 * which reads the same static field to choose a feature-specific alert. The indicator is hidden on
 * every path that ends a request.
 */
using System;
using System.Net.Http;

using Newtonsoft.Json;

using BrideLor.Services.Factory;
using BrideLor.Styles;
using Xamarin.Forms;

namespace BrideLor
{
    public static class SSOByPartnerHelper
    {
        private const string litmosPartnerName = "litmos";
        private const string bswiftPartnerName = "bswift";
        private const string atsPartnerName = "newton";

        /// <summary>
        /// Holds the feature of the most recent NavigateTo call. HandleError reads it later to pick
        /// which alert text to show.
        /// </summary>
        private static AppConstants.AppFeature _feature;

        private static readonly IActivityIndicator _activityIndicator = DependencyService.Get<IActivityIndicator>();

        /// <summary>
        /// This is async void, so exceptions cannot reach the caller and are all handled inside.
        /// For a feature outside the three mapped cases, apiResponse stays null and the call ends
        /// in HandleError. That hides the indicator but shows no alert.
        /// </summary>
        public static async void NavigateTo(AppConstants.AppFeature feature)
        {
            try
            {
                _feature = feature;
                AppConstants.SubView = false;

                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });

                var service = ServiceFactory.CreateSSOByPartnerService();
                HttpResponseMessage apiResponse = null;

                switch (_feature)
                {
                    case AppConstants.AppFeature.Bswift:
                        apiResponse = await service.GetSSOByPartner(bswiftPartnerName);
                        break;

                    case AppConstants.AppFeature.ATS:
                        apiResponse = await service.GetSSOByPartner(atsPartnerName);
                        break;

                    case AppConstants.AppFeature.CompanyLearning:
                        apiResponse = await service.GetSSOByPartner(litmosPartnerName);
                        break;
                }

                // The body is read twice: once to test that it is not blank and again to
                // deserialize it. It is expected to be a quoted JSON string, which
                // DeserializeObject<string> unquotes into the URL to load.
                if (apiResponse?.StatusCode == System.Net.HttpStatusCode.OK
                        && !string.IsNullOrWhiteSpace(await apiResponse.Content.ReadAsStringAsync()))
                {
                    LoadWebView(JsonConvert.DeserializeObject<string>(await apiResponse.Content.ReadAsStringAsync()));
                }
                else
                {
                    HandleError();
                }

                apiResponse = null;
            }
            catch (AppNetworkError networkError)
            {
                Logger.ReportException(networkError);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception error)
            {
                Logger.ReportException(error);
                HandleError();
            }
        }

        /// <summary>
        /// The indicator is hidden only after the web view load call has returned.
        /// </summary>
        private static void LoadWebView(string webURL)
        {
            DependencyService.Get<IWebView>()
                .LoadWebView(webURL);

            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
        }

        private static void HandleError()
        {
            try
            {
                // Both the indicator and the alert touch the UI, so they are posted to the main
                // thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                    switch (_feature)
                    {
                        case AppConstants.AppFeature.CompanyLearning:
                            AlertsHelper.DisplayAlertWithDictionaryData("ConnectionError", "LMSLoadErrorMessage", "AlertOk", null);
                            break;
                        case AppConstants.AppFeature.Bswift:
                            AlertsHelper.DisplayAlertWithDictionaryData("ConnectionError", "BswiftLoadErrorMessage", "AlertOk", null);
                            break;
                        case AppConstants.AppFeature.ATS:
                            AlertsHelper.DisplayAlertWithDictionaryData("ConnectionError", "ATSLoadErrorMessage", "AlertOk", null);
                            break;
                        default:
                            break;
                    }
                });
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                _activityIndicator?.HideActivityIndicator();
            }
        }
    }
}
