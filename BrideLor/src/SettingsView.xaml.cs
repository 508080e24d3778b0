/*
 * Code-behind for the settings page. It connects a SettingsViewModel to platform services taken
 * from DependencyService, and handles the biometric switch, the push-notification entry, the
 * language picker and the change-password link. The constructor builds and binds the view model,
 * then hooks the fingerprint result handler before LoadUIControls sets labels and visibility by
 * platform and SSO state. Turning the biometric switch on passes that switch to
 * DeviceAuthenticateUser, and FingerPrintAuthHandler later receives it as the sender and updates
 * settings through its binding. OnAppearing subscribes to an app-resume message, so coming back
 * from system settings can open the notification preferences.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FormsToolkit;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using BrideLor.Configuration;
using BrideLor.Helpers;
using BrideLor.Services;
using BrideLor.ViewModels;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Grid = Xamarin.Forms.Grid;
using Image = Xamarin.Forms.Image;
using Task = System.Threading.Tasks.Task;

namespace BrideLor
{
    public partial class SettingsView : ContentPage, ITapLock
    {
        /// <summary>
        /// Created in the constructor and used as the BindingContext; LoadUIControls and
        /// ChangeLanguage read its fingerprint and language state.
        /// </summary>
        private readonly SettingsViewModel _settingsViewModel;
        /// <summary>
        /// Starts biometric prompts, and its DeviceAuthenticateUserAction event delivers the
        /// results to FingerPrintAuthHandler.
        /// </summary>
        IFingerprintAuthentication _fingerprintInterface;
        /// <summary>
        /// May be null; ChangeLanguage only calls it through null-conditional access.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private readonly IPushNotifications _pushNotification;

        public SettingsView()
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _fingerprintInterface = DependencyService.Get<IFingerprintAuthentication>();
            _pushNotification = DependencyService.Get<IPushNotifications>();
            _settingsViewModel = new SettingsViewModel(this, _pushNotification);
            // When the view model raises PushNotificationPreferencesClicked,
            // LoadPushNotificationpreferences runs on this page.
            _settingsViewModel.PushNotificationPreferencesClicked += LoadPushNotificationpreferences;
            BindingContext = _settingsViewModel;
            // Attach the handler only once, so that building another SettingsView does not make
            // one authentication result run two handlers; it updates the page of the switch that
            // asked, not this one's view model.
            if (!_fingerprintInterface.IsDeviceAuthenticateUserActionEventHandlerRegistered())
            {
                _fingerprintInterface.DeviceAuthenticateUserAction += FingerPrintAuthHandler;
            }

            // Must come after the view model is created and bound, because LoadUIControls reads
            // FingerprintVisible and passes BindingContext to the title lookup.
            LoadUIControls();
        }

        /// <summary>
        /// Raised by SettingsTitle with the menu name.
        /// </summary>
        public event EventHandler<string> SettingsCurrentTitle;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Unsubscribing first keeps repeated appearances from stacking several callbacks under
            // the same message and subscriber key.
            MessagingCenter.Unsubscribe<string>("AppResumed", "RefreshNotificationsSwitch");

            // When the app resumes and device-level notifications are now allowed, the preference
            // page opens. OpenAppSettings is cleared in both cases.
            MessagingCenter.Subscribe<string>("AppResumed", "RefreshNotificationsSwitch", async (sender) =>
            {
                if (_pushNotification.AreDeviceLevelNotificationsAllowed())
                {
                    Settings.ZallariaPushNotificationsEnabled = true;
                    await Navigation.PushAsync(new PushNotificationPreferencesView(), false);
                }
                BrideLorMainApp.Instance.OpenAppSettings = false;
            });
        }

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Takes one of three paths. If notifications are already allowed, it opens preferences. On
        /// iOS with DontAllowPushNotifications set, it clears the flag, registers again and opens
        /// preferences if that succeeded. Otherwise it shows an alert that offers the system
        /// settings.
        /// </summary>
        private async void LoadPushNotificationpreferences(object sender, EventArgs e)
        {
            if (_pushNotification.AreDeviceLevelNotificationsAllowed())
            {
                Settings.ZallariaPushNotificationsEnabled = true;
                await Navigation.PushAsync(new PushNotificationPreferencesView(), false);
            }
            else if (Xamarin.Forms.Device.RuntimePlatform == "iOS" && Settings.DontAllowPushNotifications)
            {
                Settings.DontAllowPushNotifications = false;
                await PushNotificationsHelper.RegisterForPushNotifications();
                if (_pushNotification.AreDeviceLevelNotificationsAllowed())
                {
                    Settings.ZallariaPushNotificationsEnabled = true;
                    await Navigation.PushAsync(new PushNotificationPreferencesView(), false);
                }
            }
            else
            {
                var settingsDisplayAlertTask = DisplayAlert(
                    ResourceHandler.GetControlValue("AlertEnablePushNotificationTitle"),
                    ResourceHandler.GetControlValue("AlertPushNotificationMessage"),
                    ResourceHandler.GetControlValue("btnGoToSettings"),
                    ResourceHandler.GetControlValue("AlertCancel"));

                // DisplayAlert yields true when the go-to-settings button is chosen and false on
                // cancel.
                if (await settingsDisplayAlertTask)
                {
                    // Set before leaving for system settings; the AppResumed callback subscribed
                    // in OnAppearing resets it to false.
                    BrideLorMainApp.Instance.OpenAppSettings = true;
                    CrossPermissions.Current.OpenAppSettings();
                }
            }
        }

        public async void FingerPrintAuthHandler(object sender, FingerprintModel e)
        {
            // The sender must be a Switch whose BindingContext is a SettingsViewModel, or these
            // casts throw InvalidCastException.
            var settingsViewModel = (SettingsViewModel)((Switch)sender).BindingContext;
            // On success it turns on biometrics, remember-device-for-MFA and remember-me, and
            // stores the refresh token and username under the fingerprint keys.
            if (e.Status)
            {
                Settings.BiometricAuthenticationEnabled = true;
                Settings.RememberDeviceForMFA = true;
                Settings.RememberMe = true;
                // The null-conditional chain stores null when there is no auth result or token.
                ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                ResourceHandler.StoreKeyValuePair("UsernameForFP", Util.Instance.CurrentUsername);
                string usernameForFP = Settings.UsernameForFP;
                // A non-empty UsernameForFP replaces the saved UserName; an empty one leaves
                // UserName as it was.
                if (!string.IsNullOrEmpty(usernameForFP))
                {
                    Settings.UserName = usernameForFP;
                }
                ((Switch)sender).IsToggled = true;
                settingsViewModel.IsFingerprintToggled = true;
                settingsViewModel.ToggleFingerprintText();
            }
            else
            {
                ((Switch)sender).IsToggled = false;
                // On failure the switch goes off, but the enabled flag is cleared only when the
                // saved UserName is the current user. A failed attempt by another user therefore
                // leaves the existing enrollment in place.
                if (Settings.UserName == Util.Instance.CurrentUsername)
                {
                    Settings.BiometricAuthenticationEnabled = false;
                    settingsViewModel.IsFingerprintToggled = false;
                }
            }
        }

        public void SettingsTitle(String menuName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (SettingsCurrentTitle != null)
            {
                SettingsCurrentTitle(this, menuName);
            }
        }

        private void LoadUIControls()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // Every iOS biometry type other than "TouchId" gets the Face ID label.
                    if (Util.Instance.BiometryTypeiOS == "TouchId")
                    {
                        lblFingerprint.Text = ResourceHandler.GetPropertyValue("lblFingerprint_iOS");
                    }
                    else
                    {
                        lblFingerprint.Text = ResourceHandler.GetPropertyValue("lblFaceID_iOS");
                    }

                    vwSettings.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, BindingContext);
                    // On iOS, a language change takes effect when the picker loses focus.
                    LanguagePicker.Unfocused += (object sender, FocusEventArgs e) =>
                    {
                        ChangeLanguage();
                    };
                    break;
                case Device.Android:
                    lblFingerprint.Text = ResourceHandler.GetPropertyValue("lblFingerprint_Android");
                    break;
            }

            // With SSO enabled, the change-password link and the login section with its separator
            // are hidden.
            lblChangePassword.IsVisible = !Settings.IsSSOEnabled;
            cvLogin.IsVisible = !Settings.IsSSOEnabled;
            cvLoginSeparator.IsVisible = !Settings.IsSSOEnabled;

            // The when-guards show the border for the current platform only when
            // FingerprintVisible is true, and hide both otherwise. A platform other than iOS or
            // Android matches no case and keeps the declared visibility.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS when (_settingsViewModel.FingerprintVisible):
                    FingerprintBorderAndroid.IsVisible = false;
                    FingerprintBorderiOS.IsVisible = true;
                    break;
                case Device.iOS when (!_settingsViewModel.FingerprintVisible):
                    FingerprintBorderAndroid.IsVisible = false;
                    FingerprintBorderiOS.IsVisible = false;
                    break;
                case Device.Android when (_settingsViewModel.FingerprintVisible):
                    FingerprintBorderAndroid.IsVisible = true;
                    FingerprintBorderiOS.IsVisible = false;
                    break;
                case Device.Android when (!_settingsViewModel.FingerprintVisible):
                    FingerprintBorderAndroid.IsVisible = false;
                    FingerprintBorderiOS.IsVisible = false;
                    break;
            }

            // Needs network access. The URL base depends on whether the user is internal, and the
            // success message is URL-encoded into returnUrl. The decrypted access token goes to
            // WebViewPage as a Bearer Authorization header.
            lblChangePassword.Command = new Command(async (param) =>
            {
                Logger.TrackEvent("User Clicked Change Password");

                if (BrideLorMainApp.IsNetworkReachable)
                {
                    string webBaseUrl = Util.Instance.IsInternalUser ? AppConfiguration.Instance.InternalWebUrl : AppConfiguration.Instance.WebUrl;
                    string message = ResourceHandler.GetControlValue("ChangePasswordSuccess");
                    var changePasswordUrl = webBaseUrl + $"/Accounts/MyAccount/ChangePassword?mobile=true&returnUrl=/Accounts/MyAccount/success?text={WebUtility.UrlEncode(message)}";
                    // A URL on the first host is sent to the proxy host instead; other URLs pass
                    // through unchanged.
                    changePasswordUrl = changePasswordUrl.Replace("qa-web01.dev.example", "qa-proxy.example");

                    var token = Util.Instance.DecryptToken(Util.Instance.AuthResult.Access_Token.AccessToken);
                    Dictionary<string, string> chattrHeaders = new Dictionary<string, string>();
                    chattrHeaders.Add("Authorization", string.Format("Bearer {0}", token));

                    var changePasswordPage = new WebViewPage(changePasswordUrl, chattrHeaders);
                    await Navigation.PushAsync(changePasswordPage, false);
                }
                else
                    BrideLorMainApp.DisplayNetworkError();
            });

            // Runs after all controls are configured.
            _settingsViewModel.SetLanguage();
        }

        /// <summary>
        /// This is async void, so every exception is caught and reported here. The finally block
        /// runs on every path, including the early return, hiding the indicator and tracking the
        /// event.
        /// </summary>
        public async void ChangeLanguage()
        {
            try
            {
                if (_settingsViewModel == null)
                {
                    return;
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.ShowActivityIndicator();
                });
                int index = _settingsViewModel.SelectedLanguageIndex;
                // Without a valid session nothing changes, though the finally block still runs.
                if (Util.Instance.HasValidSession(false))
                {
                    // Maps the name at the selected picker index back to its key in LanguageList
                    // by matching values.
                    BrideLorMainApp.Language = ResourceHandler.LanguageList.Where(x => x.Value == _settingsViewModel.Languages[index]).FirstOrDefault().Key;
                    // Reselecting the current language skips the reload.
                    if (Settings.DeviceLanguage != BrideLorMainApp.Language)
                    {
                        Settings.DeviceLanguage = BrideLorMainApp.Language;
                        await Task.Delay(100); //adding an arbitrary delay to allow the language key to be stored to device
                        // A fresh AppContext is built and its content initialized before LoadHome,
                        // so the home screen is rebuilt with the new language.
                        Util.Instance.AppContext = new AppContext();
                        await Util.Instance.AppContext.InitializeContent();
                        Util.Instance.LoadHome(null, false, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
            }
            finally
            {
                Logger.TrackEvent("User Changed Language");
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator?.HideActivityIndicator();
                });
            }
        }

        //Toggle On Fingerprint then Authenticate 
        private void switcher_Toggled(object sender, ToggledEventArgs e)
        {
            // When biometry is not set up on the device, a switch turned on is reverted and an
            // alert names the missing setup. Turning it off does nothing further.
            if (!Util.Instance.IsBiometryConfiguredOnDevice)
            {
                if (((Switch)sender).IsToggled)
                {
                    ((Switch)sender).IsToggled = false;
                    switch (Device.RuntimePlatform)
                    {
                        // The when-guards choose between the Touch ID and Face ID messages on iOS.
                        case Device.iOS when (Util.Instance.BiometryTypeiOS == "TouchId"):
                            AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "TouchIDNotSetupError", "AlertOk", null);
                            break;
                        case Device.iOS when (Util.Instance.BiometryTypeiOS != "TouchId"):
                            AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "FaceIDNotSetupError", "AlertOk", null);
                            break;
                        case Device.Android:
                            AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "FingerprintNotSetupError", "AlertOk", null);
                            break;
                    }
                }
            }
            else if (((Switch)sender).IsToggled)
            {
                // A prompt is shown when biometrics are off, or on but enrolled for a different
                // user. Otherwise the switch turning on just reflects an existing enrollment.
                if (!Settings.BiometricAuthenticationEnabled || Settings.UserName != Util.Instance.CurrentUsername)
                {
                    //reset to make sure error is displayed only once per call
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        Util.Instance.AndroidFingerPrintErrorReported = false;
                    }
                    // The switch is passed in so it comes back as the sender in
                    // FingerPrintAuthHandler.
                    _fingerprintInterface.DeviceAuthenticateUser((Switch)sender);
                }
            }
            else
            {
                // Turning the switch off disables biometrics only when the enrolled user is the
                // current user; the fingerprint text is updated in every case.
                if (Settings.UserName == Util.Instance.CurrentUsername)
                {
                    Settings.BiometricAuthenticationEnabled = false;
                }
                _settingsViewModel.ToggleFingerprintText();
            }
        }

        private void ChangeLanguagePickerFocus(object sender, EventArgs e)
        {
            // Without a valid session the picker is left alone.
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                // Unfocusing first means the Focus call below opens the picker again even if it
                // already had focus. On iOS, the Unfocused handler set in LoadUIControls can then
                // run ChangeLanguage.
                if (LanguagePicker.IsFocused)
                {
                    LanguagePicker.Unfocus();
                }

                LanguagePicker.Focus();
            });
        }
    }
}
