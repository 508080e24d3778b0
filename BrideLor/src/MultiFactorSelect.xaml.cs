/*
 * Lets the user pick how to receive a multi-factor code and then opens the code entry page. The
 * constructor keeps the login view model and MFA response, binds an MfaViewModel built from the
 * response's ErrorDescription, and then wires styles, texts and handlers. Radio group changes
 * store the chosen method, phone number id and display target in fields that SendCode and
 * AlreadyHaveCode read later. SendCode asks the MFA service to send a challenge for non-GoogleAuth
 * choices and opens MultiFactorEnterCode modally only on HTTP OK. Tapping cancel sends a "Logout"
 * message through MessagingCenter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Services;
using System;
using System.Net.Http;
using BrideLor.Services.Factory;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiFactorSelect : ContentPage
    {
        /// <summary>
        /// Method strings passed to SendMfaChallengeCode and MultiFactorEnterCode; _googleAuth also
        /// decides whether any request is sent.
        /// </summary>
        const string _googleAuth = "GoogleAuth";
        const string _voice = "VOICE";
        const string _sms = "SMS";
        const string _email = "Email";

        /// <summary>
        /// Stored in _selectedPhoneNumberId when the selection is cleared.
        /// </summary>
        const int InvalidPhoneNumberId = -1;

        /// <summary>
        /// Set by MfaOptionSelected; null or empty means nothing is chosen, and SendCode then stops
        /// with an alert.
        /// </summary>
        string _selectedOption;
        int _selectedPhoneNumberId;
        string _codeToDeliverTo;
        MFAResponse _mfaResponse;
        string _sessionId;
        HttpClient _authHttpClient;
        readonly IActivityIndicator _activityIndicator;
        readonly LoginViewModel _loginViewModel;

        public MultiFactorSelect(LoginViewModel loginViewModel, MFAResponse response)
        {
            _loginViewModel = loginViewModel;
            _mfaResponse = response;
            BindingContext = new MfaViewModel(response.ErrorDescription);
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Runs after InitializeComponent because it uses the named XAML controls, which are
            // created there.
            LoadUIControls();
        }

        void LoadUIControls()
        {
            _sessionId = _mfaResponse.ErrorDescription.SessionId;
            lblInfo.Style = DeviceStyles.GetStyle_MFAPromptLabel();
            lblHaveCode.Style = DeviceStyles.GetStyle_MFAPromptBlueBoldLabel();
            lblCancel.Style = DeviceStyles.GetStyle_MFAPromptBlueBookLabel();
            btnSendCode.Style = DeviceStyles.GetStyle_BlueButton();

            lblInfo.Text = ResourceHandler.GetPropertyValue("SelectCodeDelivery");
            // Initial label comes from the account's Google Auth flag; MfaOptionSelected later
            // replaces it for each chosen option.
            btnSendCode.Text = _mfaResponse.
                ErrorDescription.HasGoogleAuthEnabled ? ResourceHandler.GetPropertyValue("btnNext") :
                ResourceHandler.GetPropertyValue("btnSendCode");
            lblHaveCode.Text = ResourceHandler.GetPropertyValue("lblHaveCode");
            lblCancel.Text = ResourceHandler.GetPropertyValue("lblCancelAndSignOut");

            MfaSelectionRadiouGroup.CheckedChanged += new EventHandler<MFASelectionOption>(MfaOptionSelected);
            TapGestureRecognizer tapGestureRecognizerForCancel = new TapGestureRecognizer();
            tapGestureRecognizerForCancel.Tapped += (s, e) => {
                MessagingCenter.Send<string>("LogoutApp", "Logout");
            };
            lblCancel.GestureRecognizers.Add(tapGestureRecognizerForCancel);

            TapGestureRecognizer tapGestureRecognizerForAlreadyHaveAction = new TapGestureRecognizer();
            tapGestureRecognizerForAlreadyHaveAction.Tapped += AlreadyHaveCode;
            lblHaveCode.GestureRecognizers.Add(tapGestureRecognizerForAlreadyHaveAction);

            btnSendCode.Clicked += SendCode;
            // Starts with no selection; OnAppearing then sets index 0, so the first option is
            // chosen each time the page appears.
            MfaSelectionRadiouGroup.SelectedIndex = -1;
            
        }

        protected override void OnAppearing()
        {
            MfaSelectionRadiouGroup.SelectedIndex = 0;
        }

        void MfaOptionSelected(object sender, MFASelectionOption selection)
        {
            if(selection != null) 
            {
               btnSendCode.Text = selection.IsGoogleAuth 
                    ? ResourceHandler.GetPropertyValue("btnNext") 
                    : ResourceHandler.GetPropertyValue("btnSendCode");
                // Checks run in order, so GoogleAuth wins over email, text and voice; if no flag
                // is set the result is empty and SendCode treats it as no selection.
                _selectedOption = selection.IsGoogleAuth ? _googleAuth :  selection.IsEmail ? _email : selection.IsText ? _sms : selection.IsVoice ? _voice : string.Empty;
                _selectedPhoneNumberId = selection.PhoneNumberId;
                _codeToDeliverTo = selection.DisplayData;
            }
            else 
            {
                // A null selection resets all three fields, including the -1 phone id.
                _selectedOption = string.Empty;
                _selectedPhoneNumberId = InvalidPhoneNumberId;
                _codeToDeliverTo = string.Empty;
            }
        }

        async void SendCode(object sender, EventArgs args)
        {
            var btn = (Button)sender;
            // Disabled to block repeated taps while the request runs; both the early return and
            // the end of the method re-enable it.
            btn.IsEnabled = false;
            if (string.IsNullOrEmpty(_selectedOption))
            {
                await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("SelectCodeDelivery"), ResourceHandler.GetPropertyValue("AlertOk"));
                btn.IsEnabled = true;
                return;
            }
            try
            {
                _activityIndicator.ShowActivityIndicator();
                
                if(_selectedOption != _googleAuth)
                {
                    // A new client is created for each send.
                    _authHttpClient = Authentication.ZallariaApiHttpClient.CreateVanilla();

                    var messageResponse = await ServiceFactory.CreateMFAService(_authHttpClient).SendMfaChallengeCode(_sessionId, _selectedOption, _selectedPhoneNumberId);
                    // Only status 200 moves on; any other status shows the generic error and keeps
                    // the user on this page.
                    if (messageResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // The indicator is hidden before the modal push so it does not stay over
                        // the next page.
                        _activityIndicator.HideActivityIndicator();
                        await Navigation.PushModalAsync(new CustomNavigationPage(new MultiFactorEnterCode(_loginViewModel, _sessionId, _selectedOption, _codeToDeliverTo)));
                    }
                    else
                    {
                        _activityIndicator.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                    }
                }
                else
                {
                    // For GoogleAuth no challenge is requested from the server; the page goes
                    // straight to code entry.
                    _activityIndicator.HideActivityIndicator();
                    await Navigation.PushModalAsync(new CustomNavigationPage(new MultiFactorEnterCode(_loginViewModel, _sessionId, _selectedOption, _codeToDeliverTo)));
                }


            }
            catch (AppNetworkError ex) // Connectivity
            {
                Logger.ReportException(ex);
                
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle","NoConnectionMessage", "AlertOk");
            }
            catch (Exception unknownError) // Others
            {
                Logger.ReportException(unknownError);
                
                _activityIndicator.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                btn.IsEnabled = true;
            }
            // Also reached after either catch, so the button is usable again after any failure.
            btn.IsEnabled = true;
        }

        async void AlreadyHaveCode(object sender, EventArgs args)
        {
           // Passes the current selection with an empty delivery target; _selectedOption is still
           // empty here if nothing was chosen.
           await Navigation.PushModalAsync(new CustomNavigationPage(new MultiFactorEnterCode(_loginViewModel, _sessionId, _selectedOption, "")));
        }
    }
}
