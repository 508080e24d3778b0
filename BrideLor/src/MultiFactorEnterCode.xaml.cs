/*
 * Drives the second step of a multi-factor sign-in. The page shows instructions for the chosen
 * delivery option and caps the typed code at six characters. On submit it sends the code with the
 * session id to the MFA validation service. When the response is accepted, the result goes into
 * the shared Util instance, client permissions are checked through NavigationHelper, the username,
 * session id and remember-device choice are saved, and the app moves to the main page. Failures
 * re-enable the submit button and show an alert. The page sends "OnMFA" when it loads and "OffMFA"
 * when the flow ends, either by success or by cancel and sign-out.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FFImageLoading;
using FFImageLoading.Config;
using FormsToolkit;
using Newtonsoft.Json;
using BrideLor.Authentication;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiFactorEnterCode : ContentPage
    {
        #region Private Props
        /// <summary>
        /// Serves both as the cap applied while typing and as the minimum length checked on submit,
        /// so only a code of exactly six characters is sent.
        /// </summary>
        private const int _maxCodeLength = 6;
        /// <summary>
        /// Compared with the selected option to switch the page into authenticator mode and to set
        /// the flag passed to ValidateMFA.
        /// </summary>
        private const string _googleAuth = "GoogleAuth";
        private const string _sms = "SMS";
        private const string _email = "Email";
        /// <summary>
        /// Screen heights at or below this value count as small iOS screens. On those screens the
        /// scroll-target label is shown and the view scrolls when the code entry gains focus.
        /// </summary>
        private const int _iPhone6DeviceHeight = 667;

        private readonly IActivityIndicator _activityIndicator;
        private readonly LoginViewModel _loginViewModel;
        private readonly string _codeDeliveredTo;
        /// <summary>
        /// Session id from the preceding step. It is sent with the code and saved after a
        /// successful validation.
        /// </summary>
        private string _sessionId;
        private string _selectedOption;
        private HttpClient _authenticatedHttpClient;
        #endregion

        #region Constructor
        /// <summary>
        /// codeDeliveredTo is the destination text shown to the user. When it is empty or
        /// whitespace, a generic code message is shown instead.
        /// </summary>
        public MultiFactorEnterCode(LoginViewModel loginViewModel, string sessionId, string selectedOption, string codeDeliveredTo = "")
        {
            _loginViewModel = loginViewModel;
            _authenticatedHttpClient = Locator.Current.GetService<HttpClient>();
            _sessionId = sessionId;
            _selectedOption = selectedOption;
            _codeDeliveredTo = codeDeliveredTo;

            // Resolved before InitializeComponent and LoadUIControls, so the indicator exists
            // before any handler wired there can run.
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            InitializeComponent();
            LoadUIControls();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads all the UI elements and assigns event handlers.
        /// </summary>
        private void LoadUIControls()
        {
            // Marks the MFA flow as active. The matching "OffMFA" is sent on success or on cancel.
            MessagingCenter.Send("MFA", "OnMFA");

            btnSubmitCode.Text = ResourceHandler.GetPropertyValue("btnSubmitCode");
            lblCancel.Text = ResourceHandler.GetPropertyValue("lblCancelAndSignOut");
            lblRememberDevice.Text = ResourceHandler.GetPropertyValue("lblRememberDevice");
            lblBack.Text = ResourceHandler.GetPropertyValue("lblBackToVerification");

            // Remember-device defaults to on. Its state is written to Settings only after a
            // successful validation.
            RememberDeviceSwitch.IsToggled = true;
            // There are three display modes. The authenticator option shows its own block and
            // message. A missing destination shows the generic message. Otherwise the sent-to text
            // and the destination are shown and the generic message is hidden.
            if (_selectedOption == _googleAuth)
            {
                lblGoogleAuthenticator.Text = ResourceHandler.GetPropertyValue("lblGoogleAuthenticator");
                GoogleAuthBlock.IsVisible = true;
                lblMessageSent.IsVisible = false;
                lblMfaSelectedOption.IsVisible = false;
                lblMessageCode.Text = ResourceHandler.GetPropertyValue("lblGoogleMessageCode");
                lblMessageCode.IsVisible = true;
            }
            else if (String.IsNullOrWhiteSpace(_codeDeliveredTo))
            {
                lblMessageSent.IsVisible = false;
                lblMfaSelectedOption.IsVisible = false;
                lblMessageCode.IsVisible = true;
                lblMessageCode.Text = ResourceHandler.GetPropertyValue("lblMessageCode");
            }
            else // sms or email
            {
                lblMessageSent.Text = ResourceHandler.GetPropertyValue("lblMessageSent");
                lblMfaSelectedOption.Text = _codeDeliveredTo;
                lblMessageSent.IsVisible = true;
                lblMfaSelectedOption.IsVisible = true;
                lblMessageCode.IsVisible = false;
            }

            btnSubmitCode.Style = DeviceStyles.GetStyle_BlueButton();
            lblBack.Style = DeviceStyles.GetStyle_MFAPromptLabel(true);
            lblCancel.Style = DeviceStyles.GetStyle_MFAPromptBlueBookLabel();

            var tgrBackToSelectOption = new TapGestureRecognizer();
            // Back closes this modal and returns to the option-selection page without touching the
            // session.
            tgrBackToSelectOption.Tapped += (s, e) =>
            {
                Navigation.PopModalAsync();
            };
            rfBack.GestureRecognizers.Add(tgrBackToSelectOption);

            var tgrCancelSignOut = new TapGestureRecognizer();
            // Cancel ends the MFA state first, then asks the app to log out through the "Logout"
            // message.
            tgrCancelSignOut.Tapped += (s, e) =>
            {
                MessagingCenter.Send("MFA", "OffMFA");
                MessagingCenter.Send("LogoutApp", "Logout");
            };
            lblCancel.GestureRecognizers.Add(tgrCancelSignOut);

            // The button and the entry's Completed event both run the same submit handler, which
            // is why the handler disables the button as its first step.
            btnSubmitCode.Clicked += SubmitMFACode;
            entryMFACode.Completed += SubmitMFACode;
            entryMFACode.TextChanged += OnMFACodeTextChanged;

            if (Device.RuntimePlatform == "iOS")
            {
                // A hidden label used as a scroll target, made visible only on small iOS screens.
                lblScrollTo.IsVisible = BrideLorMainApp.ScreenHeight <= _iPhone6DeviceHeight;
            }
        }

        /// <summary>
        /// Calls the Validate MFA endpoint.
        /// </summary>
        private async void SubmitMFACode(object sender, EventArgs args)
        {
            // Disabled at once so repeated taps cannot start parallel validations. Every exit path
            // below turns it back on, except the path that goes to the main page.
            btnSubmitCode.IsEnabled = false;
            // Typing is truncated to six characters, so this rejects only shorter input. For
            // example, "12345" shows the invalid-code alert and returns without a network call.
            if (string.IsNullOrEmpty(entryMFACode.Text) || entryMFACode.Text.Length < _maxCodeLength)
            {
                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("InvalidCode"), ResourceHandler.GetPropertyValue("AlertOk"));
                btnSubmitCode.IsEnabled = true;
                return;
            }

            HttpClient httpClient = null;

            _activityIndicator.ShowActivityIndicator();
            try
            {
                // Each submit creates its own client through CreateVanilla for the validation
                // request.
                httpClient = ZallariaApiHttpClient.CreateVanilla();
                var auth = new AuthResult();
                // The final argument is true only when the authenticator option was chosen.
                var response = await ServiceFactory.CreateMFAService(httpClient).ValidateMFA(new MFAValidateChallengeModel { ChallengeCode = entryMFACode.Text, ClientSecret = "secret" }, _sessionId, "ZallariaMobile", _selectedOption == _googleAuth);
                // Only a 200 response is parsed. A 400 gives the invalid-code alert, and any other
                // status gives the unknown-error alert.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    auth = JsonConvert.DeserializeObject<AuthResult>(responseContent);
                    // Stored globally before IsSuccess is checked, so the shared result holds the
                    // latest response even when that response reports failure.
                    Util.Instance.AuthResult = auth;
                    if (auth.IsSuccess)
                    {
                        // When the server sends no expiry, one is filled in locally: Issued is
                        // now, ExpiresIn is 599 and Expires is now plus 580 seconds. For example,
                        // issued at 12:00:00 gives Expires 12:09:40, both written in RFC 1123
                        // ("R") format.
                        if (String.IsNullOrEmpty(auth.Access_Token.Expires))
                        {
                            auth.Access_Token.Issued = DateTime.UtcNow.ToString("R");
                            auth.Access_Token.ExpiresIn = 599;
                            auth.Access_Token.Expires = DateTime.UtcNow.AddSeconds(580).ToString("R");
                            Util.Instance.AuthResult.Access_Token = auth.Access_Token;
                        }

                        // The refresh token is stored only when the username has not changed and
                        // remember-me is set. The null-conditional chain passes null if any link
                        // is missing.
                        if (!Util.Instance.UsernameChanged && Settings.RememberMe)
                        {
                            ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                        }

                        Util.Instance.ValidSession = true;

                        // Client permissions are checked before the session details are saved. The
                        // activity indicator stays visible until this await completes.
                        LoginResult result = await NavigationHelper.ActiveClientPermissions(auth);
                        _activityIndicator.HideActivityIndicator();
                        MessagingCenter.Send("MFA", "OffMFA");

                        // These values are saved whether or not the permission check succeeds.
                        ResourceHandler.StoreKeyValuePair("UsernameForMFA", _loginViewModel.UserName);
                        ResourceHandler.StoreKeyValuePair("SessionIdForMFA", _sessionId);
                        Settings.RememberDeviceForMFA = RememberDeviceSwitch.IsToggled;

                        // On success the shared Util state is filled from the auth result.
                        // AccessPermissions come from the first privilege entry. The selected
                        // client is the active client whose id matches CurrentClientId, or null if
                        // none matches.
                        if (result.Success)
                        {
                            Logger.TrackEvent("User Logged In with MFA");
                            Settings.LastLoginInfo = auth.UserInfo.UserId;
                            Util.Instance.UserInfo = auth.UserInfo;
                            Util.Instance.AccessPermissions = auth.ClientPrivileges[0].AuthorizedAccess;
                            Util.Instance.ActiveClients = auth.ActiveClients.ToList();
                            Util.Instance.SelectedClient = auth.ActiveClients.Where(c => c.ClientId == auth.CurrentClientId).FirstOrDefault();
                            Util.Instance.CurrentUsername = _loginViewModel.UserName;

                            // Image loading is reconfigured with a client built from the picture
                            // key, so profile images are requested through that client.
                            ImageService.Instance.Initialize(new FFImageLoading.Config.Configuration{ HttpClient = ZallariaApiHttpClient.CreateAuthenticatedClientForProfileImage(Util.Instance.AuthResult.PictureKey) });

                            if (Util.Instance.AuthResult != null)
                            {
                                Logger.LogUserInfo();
                            }

                            // Passes the password-expiry state from the permission check on to
                            // LoadMainPage.
                            GoToHome(result.PasswordIsExpiring);
                        }
                        else
                        {
                            btnSubmitCode.IsEnabled = true;
                            // When the permission check fails, the login page is pushed as a new
                            // modal before the error alert appears.
                            await Navigation.PushModalAsync(new CustomNavigationPage(new LoginView(), true));
                            HandleLoginErrorMessage(result);
                        }
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        // A server error code is handed to LoginView's handler. Without one, the
                        // generic invalid-code alert is shown.
                        if (auth.ErrorResponse != null && auth.ErrorResponse.ErrorCode != null)
                        {
                            LoginView.HandleMeaningfulError(auth.ErrorResponse.ErrorCode);
                            btnSubmitCode.IsEnabled = true;
                        }
                        else
                        {
                            btnSubmitCode.IsEnabled = true;
                            await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("InvalidCode"), ResourceHandler.GetPropertyValue("AlertOk"));
                        }
                    }
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    // A 400 response is treated the same as a wrong code.
                    _activityIndicator.HideActivityIndicator();
                    btnSubmitCode.IsEnabled = true;
                    await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("InvalidCode"), ResourceHandler.GetPropertyValue("AlertOk"));
                }
                else
                {
                    _activityIndicator.HideActivityIndicator();
                    btnSubmitCode.IsEnabled = true;
                    await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from the network call, JSON parsing or the success path,
                // is reported, shown as an unknown error, and leaves the button enabled again.
                Logger.ReportException(e);
                _activityIndicator.HideActivityIndicator();
                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
                btnSubmitCode.IsEnabled = true;
            }

        }

        /// <summary>
        /// Pops up an alert with the error message based on the result.
        /// </summary>
        private void HandleLoginErrorMessage(LoginResult result)
        {
            // Without failure details, the profile-retrieval message is shown through
            // AlertsHelper. Any reason not listed in the switch shows no alert.
            if (result.FailureInfo == null)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                return;
            }
            switch (result.FailureInfo.FailureReason)
            {
                case LoginFailureReason.UnknownFailure:
                    DisplayAlert(ResourceHandler.GetPropertyValue("AlertLoginError"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
                    break;
                case LoginFailureReason.InvalidCredentials:
                    DisplayAlert(ResourceHandler.GetPropertyValue("AlertLoginError"), ResourceHandler.GetPropertyValue("InvalidCredentials"), ResourceHandler.GetPropertyValue("AlertOk"));
                    break;
                // Both client-related reasons show the same profile-retrieval message.
                case LoginFailureReason.NoActiveClients:
                    DisplayAlert(ResourceHandler.GetPropertyValue("AlertLoginError"), ResourceHandler.GetPropertyValue("ProfileRetrievalError"), ResourceHandler.GetPropertyValue("AlertOk"));
                    break;
                case LoginFailureReason.NoClientsWithMobileAccess:
                    DisplayAlert(ResourceHandler.GetPropertyValue("AlertLoginError"), ResourceHandler.GetPropertyValue("ProfileRetrievalError"), ResourceHandler.GetPropertyValue("AlertOk"));
                    break;
            }
        }

        /// <summary>
        /// Used to only allow the max code length characters to be entered.
        /// </summary>
        private void OnMFACodeTextChanged(object sender, EventArgs e)
        {
            // Assigning the truncated text runs this handler again, but the nested call finds the
            // text within the limit and leaves it unchanged. For example, pasting "1234567" leaves
            // "123456".
            Entry entry = sender as Entry;
            string val = entry.Text;
            entry.Text = TruncateText(val, _maxCodeLength);
        }

        /// <summary>
        /// Keeps the first length characters and returns shorter strings as they are. For example,
        /// ("12345678", 6) gives "123456".
        /// </summary>
        private string TruncateText(string str, int length)
        {
            if (str.Length > length)
            {
                str = str.Substring(0, length);
            }

            return str;
        }

        private async Task GoToHome(PasswordExpiring passwordIsExpiring)
        {
            // Delegates to NavigationHelper, which receives the password-expiry state.
            await NavigationHelper.LoadMainPage(passwordIsExpiring);
        }

        /// <summary>
        /// Scrolls to the bottom on small iOS devices when the code entry is focused.
        /// </summary>
        private void MFACode_Focused(object sender, FocusEventArgs e)
        {
            // On small iOS screens, scrolls with animation until the hidden label sits at the end
            // of the visible area.
            if (Device.RuntimePlatform == "iOS" && BrideLorMainApp.ScreenHeight <= _iPhone6DeviceHeight)
            {
                scrollView.ScrollToAsync(lblScrollTo, ScrollToPosition.End, true);
            }
        }

        /// <summary>
        /// Calls the device specific method to register for push notifications.
        /// </summary>
        private async Task<bool> RegisterForPushNotifications()
        {
            // Returns false when no platform implementation is registered, and true once
            // registration has completed.
            var notificationService = DependencyService.Get<IPushNotifications>();
            if (notificationService != null)
            {
                await notificationService.RegisterForNotifications();
                return true;
            }

            return false;
        }
        #endregion
    }
}
