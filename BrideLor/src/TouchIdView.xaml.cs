/*
 * Shows a prompt to turn on biometric sign-in, with the icon and button text chosen by platform
 * and, on iOS, by biometry type. Its view model exposes two commands for the buttons. Turning
 * biometrics on can store the username and refresh token, then starts fingerprint authentication
 * through a dependency service. Turning it off disables the biometric setting, rebuilds the app
 * context and loads the home page with the password-expiry data passed to the page. Both commands
 * mark the prompt as already displayed.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TouchIdView : ContentPage
    {
        public TouchIdView(PasswordExpiring passwordExpiring = null)

        {
            // Controls must exist before the view model is bound, so InitializeComponent inside
            // LoadUIControls runs first.
            LoadUIControls();
            BindingContext = new TouchIdViewModel(this, passwordExpiring);
        }

        void LoadUIControls()
        {
            InitializeComponent();
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // Any iOS biometry value other than "TouchId" falls to the face icon and text.
                    if (Util.Instance.BiometryTypeiOS == "TouchId")
                    {
                        imgBiometry.Source = "fingerprint_orangeNew";
                        btnEnableTouchId.Text = ResourceHandler.GetPropertyValue("lblFingerprintEnable_iOS");
                    }
                    else
                    {
                        imgBiometry.Source = "faceid_orangeNew";
                        btnEnableTouchId.Text = ResourceHandler.GetPropertyValue("lblFaceIDEnable_iOS");
                    }
                    break;
                case Device.Android:
                    imgBiometry.Source = "fingerprint_orangeNew";
                    btnEnableTouchId.Text = ResourceHandler.GetPropertyValue("lblFingerprintEnable_Android");
                    break;
            }
            btnDisableTouchId.Text = ResourceHandler.GetPropertyValue("lblNoThanks");

            btnEnableTouchId.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font16, 42);
            btnDisableTouchId.Style = DeviceStyles.GetStyle_MFAPromptLabel(true);
        }
    }

    public class TouchIdViewModel
    {
        TouchIdView _touchIdView;
        readonly IActivityIndicator _activityIndicator;
        IFingerprintAuthentication _fingerprintInterface;

        public TouchIdViewModel(TouchIdView touchIdView, PasswordExpiring passwordExpiring = null)
        {
            _touchIdView = touchIdView;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _fingerprintInterface = DependencyService.Get<IFingerprintAuthentication>();
            NavigationPage.SetHasNavigationBar(_touchIdView, true);

            // Handles the enable button.
            TurnOnIdClicked = new Command((param) =>
            {
                // Because && binds tighter than ||, this runs when the username changed with
                // RememberMe on, or when no username is saved. For example, a changed username
                // with RememberMe off and a saved username skips storing.
                if (Util.Instance.UsernameChanged && Settings.RememberMe || String.IsNullOrEmpty(Settings.UserName))
                {
                    ResourceHandler.StoreKeyValuePair("UsernameForFP", Util.Instance.CurrentUsername);
                    ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                }
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Clears the Android error flag so a new authentication attempt can report its
                    // own error.
                    Util.Instance.AndroidFingerPrintErrorReported = false;
                }
                _fingerprintInterface.AuthenticateUser();
                Settings.DisplayedTouchIDView = true;
            });

            // Handles the decline button, keeping biometric sign-in off and going straight to
            // home.
            TurnOffIdClicked = new Command(async (param) =>
            {
                Settings.BiometricAuthenticationEnabled = false;
                bool displayPushNotificationPopup = false;
                // ConfigureRatingPromptParams runs only when the device setting text parses as a
                // boolean.
                if (Boolean.TryParse(ResourceHandler.GetDeviceSettingValue("DisplayRatingPrompt"), out displayPushNotificationPopup))
                {
                    BrideLorHelper.Instance.ConfigureRatingPromptParams();
                }
                // The new context's content is awaited so it is initialized before the home page
                // loads.
                Util.Instance.AppContext = new AppContext();
                await Util.Instance.AppContext.InitializeContent();
                Util.Instance.LoadHome(passwordExpiring, false, false);
                Settings.DisplayedTouchIDView = true;
            });
        }
        public System.Windows.Input.ICommand TurnOnIdClicked { get; protected set; }
        public System.Windows.Input.ICommand TurnOffIdClicked { get; protected set; }
    }
}
