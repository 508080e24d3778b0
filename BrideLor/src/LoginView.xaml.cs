/*
 * Runs the sign-in page as a two-step flow: the trimmed username is first sent to an
 * identity-provider lookup, and the result decides between pushing a single sign-on page and
 * showing the password field for a direct credential login through the view model. Biometric login
 * works through a platform service: the page asks it to prompt, and its callback reloads the
 * stored username and logs in without a typed password. SSO, password and biometric logins all end
 * in NavigationHelper.LoadMainPage on success, or in HandleLoginErrorMessage on failure. That
 * handler can forward to the static HandleMeaningfulError, which reads the static fingerprint flag
 * to choose its message. Persistent Settings such as RememberMe, IsSSOEnabled and
 * BiometricAuthenticationEnabled are both read to lay out the page and rewritten by each login
 * path.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrideLor.Configuration;
using BrideLor.Helpers;
using BrideLor.Models.Auth;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.Controls;
using BrideLor.Views.Controls;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class LoginView : ContentPage, ITapLock
    {
        /// <summary>
        /// Backs ViewModel as a one-way bindable property with a null default; the constructor
        /// assigns it and also uses the same object as the BindingContext.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(LoginViewModel),
                typeof(LoginView), null, BindingMode.OneWay);
        /// <summary>
        /// Resolved from DependencyService in the constructor; every failure path calls
        /// HideActivityIndicator on it so the spinner shown at the start of a login does not stay
        /// up.
        /// </summary>
        private IActivityIndicator _activityIndicator;
        /// <summary>
        /// Platform biometric service, also resolved in the constructor; AuthenticateUser starts a
        /// prompt, and the outcome comes back through its AuthenticateUserAction event.
        /// </summary>
        private IFingerprintAuthentication _fingerprintInterface;

        public LoginViewModel ViewModel
        {
            get
            {
                return (LoginViewModel)GetValue(ViewModelProperty);
            }
            set
            {
                SetValue(ViewModelProperty, value);
            }
        }

        /// <summary>
        /// Set only from the constructor argument; OnAppearing reads it to decide whether to start
        /// a biometric prompt without a tap.
        /// </summary>
        private bool _displayFingerprintPrompt;
        /// <summary>
        /// Static so that the static HandleMeaningfulError can read it, which also means it is
        /// shared by every LoginView instance; FingerPrintAuthHandler sets it true, and the SSO and
        /// password paths reset it to false before they log in.
        /// </summary>
        private static bool _isFingerprintLogin;
        /// <summary>
        /// A non-empty value makes OnAppearing run SSOAuthorization instead of laying out the
        /// normal username step.
        /// </summary>
        private string _ssoResponse;
        /// <summary>
        /// Becomes Util.Instance.CurrentUsername only if the SSO login succeeds.
        /// </summary>
        private string _ssoUsername;
        private const string InternalUserDomainEmail = "@corp.example";

        /// <summary>
        /// Required by ITapLock; both login command handlers call AcquireTapLock on this page and
        /// return at once when it returns false.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Default arguments give a plain login page; the SSO flow passes its response and username
        /// to complete the login on first appearance.
        /// </summary>
        public LoginView(bool displayFingerprintPrompt = false, string ssoResponse = null, string ssoUsername = null)
        {
            // Must run before any named control such as ShowPassword or LoginButton is touched
            // below.
            InitializeComponent();
            _displayFingerprintPrompt = displayFingerprintPrompt;
            _ssoResponse = ssoResponse;
            _ssoUsername = ssoUsername;
            // This glyph is the same one ShowPassword_Tapped restores when the password is masked
            // again, so the icon starts in the masked state.
            ShowPassword.Text = "\uF06E";
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _fingerprintInterface = DependencyService.Get<IFingerprintAuthentication>();
            // The view model gets this page's Navigation so it can navigate on its own.
            ViewModel = new LoginViewModel(Navigation);
            BindingContext = ViewModel;

            // Completing the username entry only runs the SSO check, while the button and
            // completing the password entry go through LoginCommand, which can also submit
            // credentials.
            LoginButton.Clicked += LoginCommand;
            UsernameEntry.Completed += VerifyLoginCommand;
            PasswordEntry.Completed += LoginCommand;

            //This is here just to register the fingerprint auth action handler once, this prevents multiple registrations
            if (!_fingerprintInterface.IsAuthenticateUserActionEventHandlerRegistered())
            {
                // When the service reports a handler already registered, this instance's
                // FingerPrintAuthHandler is not attached.
                _fingerprintInterface.AuthenticateUserAction += FingerPrintAuthHandler;
            }
            // Runs last so that labels, prefilled username and control visibility come from the
            // current Settings.
            LoadUIControls();
        }

        /// <summary>
        /// Toggles masking of the password entry; both branches flip IsPassword, swap the eye glyph
        /// and put focus back in the entry.
        /// </summary>
        private async void ShowPassword_Tapped(object sender, EventArgs e)
        {
            if (PasswordEntry.IsPassword)
            {
                PasswordEntry.IsPassword = false;
                ShowPassword.Text = "\uF070";

                //Android behavior
                if (Device.RuntimePlatform == Device.Android)
                {
                    //This delay is needed for the Entry as the IsPassword change and the focus happens at the same time
                    await Task.Delay(1);
                }

                // Returns focus to the password entry after the tap, so the user can keep typing.
                PasswordEntry.Focus();
            }
            else
            {
                PasswordEntry.IsPassword = true;
                ShowPassword.Text = "\uF06E";

                //Android behavior
                if (Device.RuntimePlatform == Device.Android)
                {
                    //This delay is needed for the Entry as the IsPassword change and the focus happens at the same time
                    await Task.Delay(1);
                }

                PasswordEntry.Focus();
            }
        }

        /// <summary>
        /// Highlights the password frame while its entry has focus; Password_UnFocussed restores
        /// white.
        /// </summary>
        private void Password_Focussed(object sender, EventArgs e)
        {
            FrPassword.BackgroundColor = AppConstants.ColorBlue2;
        }

        /// <summary>
        /// Undoes the highlight from Password_Focussed.
        /// </summary>
        private void Password_UnFocussed(object sender, EventArgs e)
        {
            FrPassword.BackgroundColor = AppConstants.ColorWhite;
        }

        /// <summary>
        /// Runs on every appearance, so the subscription and layout choices below are repeated each
        /// time the page returns to view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the Unsubscribe in OnDisappearing, so only a visible page refills the
            // username from the biometric username stored in Settings when the app resumes.
            MessagingCenter.Subscribe<string>("AppResumed", "RefreshLoginView",  sender =>
                {
                    UsernameEntry.Text = Settings.UsernameForFP;
                }
            );
            
            // The automatic prompt needs all three: the constructor flag, biometry configured on
            // the device, and biometric login enabled in Settings.
            if (_displayFingerprintPrompt)
            {
                if (Util.Instance.IsBiometryConfiguredOnDevice && Settings.BiometricAuthenticationEnabled)
                {
                    _fingerprintInterface.AuthenticateUser();
                }
            }

            // A pending SSO response takes priority over the normal layout; the button shows a
            // waiting text while the login runs.
            if (!string.IsNullOrEmpty(_ssoResponse))
            {
                LoginButton.Text = ResourceHandler.GetPropertyValue("btnJustAmoment");
                // Not awaited, so OnAppearing returns while the SSO login continues;
                // SSOAuthorization catches its own exceptions.
                SSOAuthorization();
            }
            else
            {
                // Example: RememberMe on and IsSSOEnabled off shows the password field and
                // "Login"; either SSO on or RememberMe off shows only the username with "Next".
                if (Settings.IsSSOEnabled || !Settings.RememberMe)
                {
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnNext");
                    FrPassword.IsVisible = false;
                }
                else
                {
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");
                    FrPassword.IsVisible = true;
                }                      
            }
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removes the resume subscription made in OnAppearing, so resumes no longer update
            // this page while it is hidden.
            MessagingCenter.Unsubscribe<string>("AppResumed", "RefreshLoginView");
        }

        /// <summary>
        /// Exchanges the stored SSO response through ViewModel.SSOLoginUser. Success records the
        /// username, copies RememberMe from Settings to the view model and loads the main page.
        /// Failure, no network or an exception hides the spinner and sets the button back from the
        /// waiting text to "Login" before an alert is shown.
        /// </summary>
        private async Task SSOAuthorization()
        {
            try
            {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // indicate that this isn't a Fingerprint login
                _isFingerprintLogin = false;
                LoginResult loginResult = await ViewModel.SSOLoginUser(_ssoResponse);
                if (loginResult.Success)
                {
                    Util.Instance.CurrentUsername = _ssoUsername;

                    // Settings.RememberMe here is the value SsoAuthentication saved from the
                    // switch before the SSO page was pushed.
                    ViewModel.RememberMe = Settings.RememberMe;

                    // Passes on whether the password is expiring, so the main page can react to
                    // it.
                    await NavigationHelper.LoadMainPage(loginResult.PasswordIsExpiring, false);
                }
                else
                {
                    _activityIndicator.HideActivityIndicator();
                    
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");

                    HandleLoginErrorMessage(loginResult);
                }
            }
            else
            {
                // On the no-network path the saved username is reset to the current username
                // before the network error is shown.
                Settings.UserName = Util.Instance.CurrentUsername;
                _activityIndicator.HideActivityIndicator();

                LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");
                BrideLorMainApp.DisplayNetworkError();
            }
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                _activityIndicator.HideActivityIndicator();

                LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");

                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
            }
        }

        /// <summary>
        /// This callback method is called once the fingerprint is authenticated and sets the user nam and password values
        /// and trigger a login
        /// </summary>
        public async void FingerPrintAuthHandler(object sender, FingerprintModel e)
        {
            // Runs only for a successful biometric result, and only while the app is not in its
            // OnMetadata state; any other callback is ignored.
            if (e.Status &&
                !BrideLorMainApp.Instance.OnMetadata)
            {
                _activityIndicator.ShowActivityIndicator();
                if (BrideLorMainApp.IsNetworkReachable)
                {
                    //Set the values from key chain into the Login View Model Login method to call the Api
                    ViewModel.UserName = Settings.UserName;
                    // No password is typed for this login, and the view model gets an empty one;
                    // LoginUser is called with false here, where the password path passes true.
                    ViewModel.Password = string.Empty;
                    ViewModel.RememberMe = Settings.RememberMe;
                    //Flagging as Fingerprint because it is reset in the SSO callback method. 
                    _isFingerprintLogin = true;

                    LoginResult loginResult = await ViewModel.LoginUser(false);
                    if (loginResult.Success)
                    {
                        // After a successful biometric login these flags are stored so that
                        // biometric login and remembered username stay on for later launches.
                        Settings.BiometricAuthenticationEnabled = true;
                        Settings.RememberDeviceForMFA = true;
                        Settings.RememberMe = true;
                        // The null-conditional chain stores null if there is no auth result,
                        // access token or refresh token, rather than throwing.
                        ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                        ResourceHandler.StoreKeyValuePair("UsernameForFP", Util.Instance.CurrentUsername);
                        await NavigationHelper.LoadMainPage(loginResult.PasswordIsExpiring, false);
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        HandleLoginErrorMessage(loginResult);
                    }
                    // Runs after both success and failure, so the saved username always follows
                    // the current username once a biometric login was attempted online.
                    Settings.UserName = Util.Instance.CurrentUsername;
                }
                else
                {
                    Settings.UserName = Util.Instance.CurrentUsername;
                    _activityIndicator.HideActivityIndicator();
                    BrideLorMainApp.DisplayNetworkError();
                }
            }
        }

        /// <summary>
        /// Handles only the username step: it decides between SSO and password login and never
        /// submits credentials. The network check comes before the blank-username check, so an
        /// offline user sees the network error even with an empty field.
        /// </summary>
        public async void VerifyLoginCommand(object sender, EventArgs args)
        {
            if (!this.AcquireTapLock())
                return;

            //No Network connection
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            if (string.IsNullOrWhiteSpace(UsernameEntry.Text))
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "BlankUsernameEmail", "AlertOk");
            }
            else
            {
                _activityIndicator.ShowActivityIndicator();

                // Trimming means a username typed with spaces around it is looked up and used
                // without them.
                string username = UsernameEntry.Text.Trim();

                bool isSso = await IsSsoLoginId(username);

                if (isSso)
                {
                    await SsoAuthentication(username);
                }
                else
                {
                    // Non-SSO: the spinner is hidden, the password field is revealed and focused,
                    // and SSO is marked off, so LoadUIControls and OnAppearing will later show the
                    // password layout.
                    _activityIndicator.HideActivityIndicator();
                    FrPassword.IsVisible = true;
                    PasswordEntry.Focus();
                    Settings.IsSSOEnabled = false;
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");
                }
            }
        }

        /// <summary>
        /// Three outcomes after the SSO lookup: SSO users go to the SSO page; non-SSO users with
        /// the password field still hidden only get it revealed; otherwise the typed credentials
        /// are submitted. Example: with RememberMe off the field starts hidden, so the first tap
        /// reveals it and the second tap logs in.
        /// </summary>
        public async void LoginCommand(object sender, EventArgs args)
        {
            if (!this.AcquireTapLock())
                return;

            //No Network connection
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                BrideLorMainApp.DisplayNetworkError();
                return;
            }

            if (string.IsNullOrWhiteSpace(UsernameEntry.Text))
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "BlankUsernameEmail", "AlertOk");
            }
            else
            {
                _activityIndicator.ShowActivityIndicator();

                string username = UsernameEntry.Text.Trim();

                // The lookup runs again on every tap, even after VerifyLoginCommand has already
                // made it for the same username.
                bool isSso = await IsSsoLoginId(username);

                if (isSso)
                {
                    await SsoAuthentication(username); 
                } 
                else if (!FrPassword.IsVisible)
                {
                    _activityIndicator.HideActivityIndicator();
                    FrPassword.IsVisible = true;
                    PasswordEntry.Focus();  
                    Settings.IsSSOEnabled = false;
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");
                }
                else
                {
                    Settings.IsSSOEnabled = false;
                    await NonSsoAuthentication(username);
                }
            }
        }

        /// <summary>
        /// Returns true only when the identity-provider lookup answers 200 OK and the parsed info
        /// says single sign-on; any other status, or an exception, leaves the result false, so
        /// callers continue as for a password login. It also sets IsInternalUser and stores the
        /// parsed provider info on Util.Instance for later use.
        /// </summary>
        private async Task<bool> IsSsoLoginId(string username)
        {
            bool result = false;

            try
            {
                Util.Instance.IsInternalUser = !string.IsNullOrWhiteSpace(username) && username.ToLower().Contains(InternalUserDomainEmail);

                HttpResponseMessage httpResponse = await ServiceFactory.CreateAuthenticationService().GetSSOIdentityProvider(username);

                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    string response = await httpResponse.Content.ReadAsStringAsync();

                    // The deserialized provider info stays on Util.Instance, so later code sees
                    // the result of the most recent lookup.
                    Util.Instance.SSOIdentityProviderInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<SSOIdentityProviderInfo>(response);

                    result = Util.Instance.SSOIdentityProviderInfo.IsSingleSignOn;
                }
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                _activityIndicator.HideActivityIndicator();

                string message = exception.Message;

                _activityIndicator.HideActivityIndicator();

                // After this alert the method still returns false, so LoginCommand may go on to
                // NonSsoAuthentication when the password field is visible.
                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
            }

            // The forgot-username and forgot-password links are hidden for SSO users and shown for
            // everyone else.
            if (result)
            {
                slForgotCredentials.IsVisible = false;
                Logger.TrackEvent("Is SSO User");
            }
            else
            {
                slForgotCredentials.IsVisible = true;
            }             

            return result;
        }

        /// <summary>
        /// Prepares Settings for an SSO login and pushes the SSO page for the username; the login
        /// itself completes when that flow constructs a LoginView with its response.
        /// </summary>
        private async Task SsoAuthentication(string username)
        {
            try
            {
                // RememberMe follows the switch; the username is saved only when it is on.
                Settings.RememberMe = RememberMeSwitch.IsToggled;
                if (Settings.RememberMe)
                {
                    Settings.UserName = username;
                }

                // Biometric login is turned off and SSO marked on, which makes LoadUIControls hide
                // the biometric row and the forgot links and leave only the username step.
                Settings.BiometricAuthenticationEnabled = false;
                Settings.IsSSOEnabled = true;

                LoginButton.Text = ResourceHandler.GetPropertyValue("btnJustAmoment");

                PasswordEntry.Text = string.Empty;

                FrPassword.IsVisible = false;

                // Hiding is sent to the main thread before the push, so the spinner is gone when
                // the SSO page shows.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _activityIndicator.HideActivityIndicator();
                });

                // The push is not animated.
                await Navigation.PushAsync(new SSOLoginView(username), false);
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                _activityIndicator.HideActivityIndicator();

                string message = exception.Message;

                _activityIndicator.HideActivityIndicator();

                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
            }
        }

        /// <summary>
        /// Submits username and password through ViewModel.LoginUser after local checks; each
        /// failure path hides the spinner before showing an alert.
        /// </summary>
        private async Task NonSsoAuthentication(string username)
        {
            try
            {
                string password = PasswordEntry.Text;
                // The entry is cleared right after its text is copied, so the typed password is
                // gone from the field whatever happens next.
                PasswordEntry.Text = string.Empty;

                // Blank values are rejected before any network call with the BlankCredentials
                // message.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    _activityIndicator.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "BlankCredentials", "AlertOk");
                }
                else if (password.Length < 7)
                {
                    _activityIndicator.HideActivityIndicator();
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "InvalidCredentials", "AlertOk");
                }
                else
                {
                    ViewModel.UserName = username;
                    ViewModel.Password = password;
                    ViewModel.RememberMe = RememberMeSwitch.IsToggled;
                    // Reset so that a later invalid-credentials error gets the password message,
                    // not the biometric one.
                    _isFingerprintLogin = false;

                    LoginResult loginResult = await ViewModel.LoginUser(true);
                    if (loginResult.Success)
                    {
                        Util.Instance.CurrentUsername = username;
                        await NavigationHelper.LoadMainPage(loginResult.PasswordIsExpiring, false);
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();

                        HandleLoginErrorMessage(loginResult);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
                string message = exception.Message;

                _activityIndicator.HideActivityIndicator();

                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("UnknownError"), ResourceHandler.GetPropertyValue("AlertOk"));
            }
        }

        /// <summary>
        /// This method triggers different actions based on the login error encountered:
        /// InvalidCredentials = the error code is handled by HandleMeaningfulError,
        /// MFAFailure = triggers navigation to MFA pages with new appropriate token,
        /// ExpiredFPToken = Specific message when the fingerprint login cannot complete due to an expired refresh token,
        /// all other reasons display a general message
        /// </summary> 
        private void HandleLoginErrorMessage(LoginResult result)
        {
            if (result.FailureInfo == null)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                return;
            }

            // Every failure except MFA resets the saved username to the current one; the MFA case
            // keeps it as it is while the user continues to the MFA pages.
            if (result.FailureInfo.FailureReason != LoginFailureReason.MFAFailure)
            {
                Settings.UserName = Util.Instance.CurrentUsername;
            }

            switch (result.FailureInfo.FailureReason)
            {
                case LoginFailureReason.UnknownFailure:
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                    break;
                // Only this reason forwards the server's error code, and the description with it,
                // to HandleMeaningfulError.
                case LoginFailureReason.InvalidCredentials:
                    HandleMeaningfulError(result.FailureInfo.ErrorCode, result.FailureInfo.ErrorDescription);
                    break;
                case LoginFailureReason.NoActiveClients:
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                    break;
                case LoginFailureReason.NoClientsWithMobileAccess:
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                    break;
                case LoginFailureReason.MFAFailure:
                    // The view model with the entered credentials and the server's MFA response go
                    // to the MFA page, which replaces the whole MainPage in a new
                    // CustomNavigationPage, so this login page is no longer in the stack.
                    MultiFactorSelect multiFactorSelect = new MultiFactorSelect(ViewModel, result.MFAResponse);
                    Application.Current.MainPage = new CustomNavigationPage(multiFactorSelect, true);
                    Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });
                    break;
                case LoginFailureReason.ExpiredFPToken:
                    AlertsHelper.DisplayAlertWithDictionaryData("titleFingerprintLoginError", "RefreshTokenExpired", "AlertOk");
                    break;
                default:
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "UnknownError", "AlertOk");
                    break;
            }
        }

        /// <summary>
        /// Opens a modal web view for the url, sending the decrypted access token as a bearer
        /// header; it expects Util.Instance.AuthResult to already hold an access token.
        /// </summary>
        private async Task NavigateTo(string title, string url)
        {
            string accessToken = Util.Instance.DecryptToken(Util.Instance.AuthResult.Access_Token.AccessToken);
            Dictionary<string, string> headers = new Dictionary<string, string>
                { { "Authorization", $"Bearer {accessToken}" }};
            
            WebViewDialogViewModel webViewDialogViewModel =
                new WebViewDialogViewModel(title, url, headers);
            WebViewDialog webViewDialog =
                new WebViewDialog(webViewDialogViewModel);

            Device.BeginInvokeOnMainThread(() => { _activityIndicator?.HideActivityIndicator(); });

            //Push the Modal WebView
            await Navigation.PushModalAsync(webViewDialog);

            // Clears the password from both the entry and the view model only after the modal push
            // has completed.
            PasswordEntry.Text = ViewModel.Password = string.Empty;
        }

        /// <summary>
        /// Static, so it reads the static _isFingerprintLogin set by whichever login path ran last.
        /// A blank code falls back to the generic profile message, and any code not listed below
        /// gets the same message.
        /// </summary>
        public static void HandleMeaningfulError(string errorCode, string errorDescription = null)
        {
            if (string.IsNullOrWhiteSpace(errorCode))
            {
                AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                return;
            }

            // Assigned only inside the dialog callbacks below, which capture these locals.
            string url;
            string controlResourceUrl;
            string encoded;
            
            switch (errorCode)
            {
                case "PasswordExpired":
                    AlertsHelper.DisplayQuestionWithDictionaryData("AlertLoginError", "PasswordExpired", "AlertYes", "AlertNo", (bool yes) =>
                    {
                        if (yes)
                        {
                            Logger.TrackEvent("Password Expired User Clicked Changed Password");
                            url = Util.Instance.IsInternalUser ? AppConfiguration.Instance.InternalWebUrl : AppConfiguration.Instance.WebUrl;
                            controlResourceUrl = ResourceHandler.GetControlValue("ChangePasswordSuccess");
                            encoded = WebUtility.UrlEncode(controlResourceUrl);
                            // Example: a control text "Password changed" is encoded by
                            // WebUtility.UrlEncode as "Password+changed" and appended after
                            // "text=", so the site can show it once the change succeeds.
                            url = url + "/Accounts/MyAccount/ChangePassword?mobile=true&returnUrl=/Accounts/MyAccount/success?text=" + encoded;
                            // Only a url that contains "devweb.example" is changed; any other url
                            // is passed to LoadWebView as built.
                            url =  url.Replace("devweb.example", "webproxy.example");
                            Xamarin.Forms.DependencyService.Get<IWebView>().LoadWebView(url);
                        }
                    });
                    break;
                case "SecurityQuestions":
                    AlertsHelper.DisplayQuestionWithDictionaryData("AlertLoginError", "SecurityQuestions", "AlertYes", "AlertNo", (bool yes) =>
                    {
                        if (yes)
                        {
                            Logger.TrackEvent("User Clicked Update Security Questions");
                            controlResourceUrl = ResourceHandler.GetControlValue("AnswerSecurityQuestionsSuccess");
                            encoded = WebUtility.UrlEncode(controlResourceUrl);
                            // Built the same way as the password-change url, but with the
                            // security-questions path and its own success text.
                            url = (Util.Instance.IsInternalUser ? AppConfiguration.Instance.InternalWebUrl : AppConfiguration.Instance.WebUrl) + "/Accounts/MyAccount/ChangeSecurityQuestions?mobile=true&returnUrl=/Accounts/MyAccount/success?text=" + encoded;
                            url =  url.Replace("devweb.example", "webproxy.example");
                            Xamarin.Forms.DependencyService.Get<IWebView>().LoadWebView(url);
                        }
                    });
                    break;
                case "LoginInfoBlank":
                case "LoginInfoInvalid":
                    // A biometric login has no typed password, so a blank or invalid login there
                    // gets the refresh-token-expired message instead of the invalid-credentials
                    // message.
                    if (_isFingerprintLogin)
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("titleFingerprintLoginError", "RefreshTokenExpired", "AlertOk");
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "InvalidCredentials", "AlertOk");
                    }
                    break;
                case "AccountLocked":
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "AccountLocked", "AlertOk");
                    break;
                case "AccountDisabled":
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "AccountDisabled", "AlertOk");
                    break;
                case "SsoLoginRequired":
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "SsoLoginRequired", "AlertOk");
                    break;
                case "SsoSyncUpRequired":
                    AlertsHelper.DisplayQuestionWithDictionaryData("AlertUpgradeToSSO", "SsoSyncUpRequired", "AlertNext", "AlertCancel", (bool yes) =>
                    {
                        if (yes)
                        {
                            Logger.TrackEvent("User Clicked Update SsoSync");
                            // The sync-up option opens only the base site, internal or public,
                            // with no extra path.
                            url = Util.Instance.IsInternalUser ? AppConfiguration.Instance.InternalWebUrl : AppConfiguration.Instance.WebUrl;
                            Xamarin.Forms.DependencyService.Get<IWebView>().LoadWebView(url);
                        }
                    });
                    break;
                case "AdhocMessage":
                    // Shows the server's own errorDescription text as the message, under localized
                    // title and button texts.
                    String title = ResourceHandler.GetPropertyValue("AlertLoginError");
                    String button = ResourceHandler.GetPropertyValue("AlertOk");
                    AlertsHelper.DisplayAlert(title, errorDescription, button);
                    break;
                default:
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertLoginError", "ProfileRetrievalError", "AlertOk");
                    break;
            }
        }

        /// <summary>
        /// Sets the localized texts and gestures, then lays out the page from Settings. The login
        /// button starts as "Next" and becomes "Login" only when the password step is shown
        /// straight away.
        /// </summary>
        private void LoadUIControls()
        {
            lblSignIn.Text = ResourceHandler.GetPropertyValue("lblSignIn");

            lblAppVersion.Text =
                $"{ResourceHandler.GetPropertyValue("lblVersion")}{BrideLorMainApp.AppVersion}";

            lblCopyright.Text = ResourceHandler.GetPropertyValue("lblCopyright");
            UsernameEntry.Placeholder = ResourceHandler.GetPropertyValue("wmUsername");
            PasswordEntry.Placeholder = ResourceHandler.GetPropertyValue("wmPassword");
            lblRememberUsername.Text = ResourceHandler.GetPropertyValue("lblRememberUsername");
            lblForgotUsername.Text = ResourceHandler.GetPropertyValue("btnForgotUsername");
            lblForgotPassword.Text = ResourceHandler.GetPropertyValue("btnForgotPassword");
            LoginButton.Text = ResourceHandler.GetPropertyValue("btnNext");
            LoginButton.Style = DeviceStyles.GetStyle_BlueButton();

            TapGestureRecognizer tapGestureForgotName = new TapGestureRecognizer();
            tapGestureForgotName.Tapped += ForgotUsername;
            lblForgotUsername.GestureRecognizers.Add(tapGestureForgotName);

            TapGestureRecognizer tapGestureForgotPwd = new TapGestureRecognizer();
            tapGestureForgotPwd.Tapped += ForgotPassword;
            lblForgotPassword.GestureRecognizers.Add(tapGestureForgotPwd);

            // Runs before Settings.UserName is read below, so the prefill sees whatever this call
            // puts there.
            Util.Instance.SetUsernameWithFPUsername();
            // The remember switch is turned on every time the page loads, whatever was saved
            // before.
            RememberMeSwitch.IsToggled = true;
   
            // Example: RememberMe on, UserName "a@b" and SSO off prefill "a@b", show the password
            // field and label the button "Login"; with SSO on only the username is prefilled.
            if ((Settings.RememberMe == true && !string.IsNullOrEmpty(Settings.UserName)) ||
                Settings.BiometricAuthenticationEnabled)
            {
                UsernameEntry.Text = Settings.UserName;
                if (!Settings.IsSSOEnabled)
                {
                    FrPassword.IsVisible = true;
                    LoginButton.Text = ResourceHandler.GetPropertyValue("btnLogin");
                }
            }
            // The biometric row and its tap gesture exist only when the device has biometry
            // configured and SSO is off.
            slFingerPrint.IsVisible = Util.Instance.IsBiometryConfiguredOnDevice && !Settings.IsSSOEnabled;
            if (slFingerPrint.IsVisible)
            {
                TapGestureRecognizer tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += FingerPrintLogin;
                slFingerPrint.GestureRecognizers.Add(tapGesture);

                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // Any iOS biometry type other than "TouchId" gets the Face ID image and
                        // label.
                        if (Util.Instance.BiometryTypeiOS == "TouchId")
                        {
                            imgBiometry.Source = "fingerprint_blue";
                            lblFingerPrintLogin.Text = ResourceHandler.GetPropertyValue(
                                "lblFingerprintLogin_iOS");
                        }
                        else
                        {
                            imgBiometry.Source = "faceid_blue";
                            lblFingerPrintLogin.Text = ResourceHandler.GetPropertyValue(
                            "lblFaceIDLogin_iOS");
                        }
                        break;
                    case Device.Android:
                        imgBiometry.Source = "fingerprint_blue";
                        lblFingerPrintLogin.Text =
                            ResourceHandler.GetPropertyValue("lblFingerprintLogin_Android");
                        break;
                }
            }

            // Forgot links are shown only when SSO is off; IsSsoLoginId updates this again after
            // each lookup.
            slForgotCredentials.IsVisible = !Settings.IsSSOEnabled;
        }

        /// <summary>
        /// Always opens the public WebUrl plus the path from device settings, even for internal
        /// users.
        /// </summary>
        public void ForgotUsername(System.Object sender, EventArgs args)
        {
            Logger.TrackEvent("User Clicked Forgot Username");
            string forgotUsernameUrl = ResourceHandler.GetDeviceSettingValue("ForgotUsernameUrl");
            Xamarin.Forms.DependencyService.Get<IWebView>().LoadWebView(AppConfiguration.Instance.WebUrl + forgotUsernameUrl);
        }

        /// <summary>
        /// Same as ForgotUsername, with the forgot-password path.
        /// </summary>
        public void ForgotPassword(System.Object sender, EventArgs args)
        {
            Logger.TrackEvent("User Clicked Forgot Password");
            string forgotPasswordUrl = ResourceHandler.GetDeviceSettingValue("ForgotPasswordUrl");
            Xamarin.Forms.DependencyService.Get<IWebView>().LoadWebView(AppConfiguration.Instance.WebUrl + forgotPasswordUrl);
        }

        /// <summary>
        /// Starts a biometric prompt only when biometric login is enabled and the device has it
        /// configured; otherwise it shows a platform-specific alert explaining which of the two is
        /// missing.
        /// </summary>
        public void FingerPrintLogin(System.Object sender, EventArgs args)
        {
            if (Settings.BiometricAuthenticationEnabled && Util.Instance.IsBiometryConfiguredOnDevice)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    //On Android, this is needed in case the person has already authenticated with Fingerprint successfully, logged out of the app and tries to re-login
                    Util.Instance.AndroidFingerPrintErrorReported = false;
                }
                
                //In case username is cleared for some reason, re-populate it from the keychain
                UsernameEntry.Text = !string.IsNullOrWhiteSpace(Settings.UserName) ? Settings.UserName : Settings.UsernameForFP;

                //Prompt for Auth with Finger Print
                _fingerprintInterface.AuthenticateUser();
            }
            else
            {
                //Not Configured at all in the Device
                if (!Util.Instance.IsBiometryConfiguredOnDevice)
                {
                    // On iOS, a biometry type that is neither "TouchId" nor "FaceId" gets no alert
                    // at all.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            if (Util.Instance.BiometryTypeiOS == "TouchId")
                            {
                                AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "TouchIDNotSetupError", "AlertOk");
                            }
                            else if (Util.Instance.BiometryTypeiOS == "FaceId")
                            {
                                AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "FaceIDNotSetupError", "AlertOk");
                            }
                            break;
                        case Device.Android:
                            AlertsHelper.DisplayAlertWithDictionaryData("lblConfigurationError", "FingerprintNotSetupError", "AlertOk");
                            break;
                    }
                }
                else
                {
                    //Device is configured with Fingerprint but not enabled in BrideLor
                    Settings.DisplayedTouchIDView = false;

                    // Resets DisplayedTouchIDView to false before the alert, since biometry is
                    // configured but not enabled for this app.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.iOS:
                            if (Util.Instance.BiometryTypeiOS == "TouchId")
                            {
                                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "FingerprintNotEnabledLoginError", "AlertOk");
                            }
                            else if (Util.Instance.BiometryTypeiOS == "FaceId")
                            {
                                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "FaceIDNotEnabledLoginError", "AlertOk");
                            }
                            break;
                        case Device.Android:
                            AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "FingerprintNotEnabledLoginError", "AlertOk");
                            break;
                    }
                }
            }
        }
    }
}
