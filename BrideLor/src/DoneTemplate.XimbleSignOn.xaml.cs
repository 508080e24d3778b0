/*
 * Part of a partial view class that asks a partner sign-on service for a token under the name
 * "ximble", stores it on the shared Util instance and then launches an external app through its
 * URI scheme. If that app is not installed, the user is offered a store link instead. Each error
 * path hides the activity indicator before showing a localized alert.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using BrideLor.ViewModels.Time;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class DoneTemplate : ContentView, IPunchCollection, ITapLock
    {
        /// <summary>
        /// Takes no arguments and returns no value. The caller sees the result only as the stored
        /// token, an app launch or an alert.
        /// </summary>
        private async Task GetZallariaXimbleBearerToken()
        {
            try
            {
                if (!Util.Instance.IsXimbleAppInstalled)
                {
                    // The alert's callback opens the store page. This return comes before the
                    // indicator is shown, so there is nothing to hide.
                    AlertsHelper.DisplayAlertWithDictionaryData("XimbleMenu", "lblXimblePrompt", "AlertOk", () => Device.OpenUri(new Uri(AppConstants.XimbleStoreUrl)));
                    return;
                }
                if (_activityIndicator != null)
                {
                    _activityIndicator.ShowActivityIndicator();
                }
                var response = await ServiceFactory.CreateSSOByPartnerService().GetSSOByPartner("ximble");
                // Success needs status 200 and a body that is not blank. A null response fails the
                // ?. check and goes to the else branch.
                if (response?.StatusCode == System.Net.HttpStatusCode.OK && !string.IsNullOrWhiteSpace(await response.Content.ReadAsStringAsync()))
                {
                    var token = await response.Content.ReadAsStringAsync();
                    // Trim removes double quote characters at either end, so a body of abc wrapped
                    // in quotes is stored as plain abc.
                    Util.Instance.XimbleToken = token.Trim('"');

                    if (_activityIndicator != null)
                    {
                        _activityIndicator.HideActivityIndicator();
                    }

                    await DependencyService.Get<IAppHandler>().LaunchApp(AppConstants.XimbleUriScheme);
                }
                else
                {
                    if (_activityIndicator != null)
                        _activityIndicator.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionError", "XimbleLoadErrorMessage", "AlertOk", null);
                }
            }
            catch (AppNetworkError anex)
            {
                Logger.ReportException(anex);
                if (_activityIndicator != null)
                    _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                if (_activityIndicator != null)
                    _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionError", "XimbleLoadErrorMessage", "AlertOk", null);
            }
        }
    }
}
