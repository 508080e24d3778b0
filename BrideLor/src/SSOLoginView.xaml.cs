/*
 * Shows the SSO identity provider's page in a web view and waits for an "SSOLogin" message whose
 * sender and argument are strings. When it arrives, the app's main page is replaced with a
 * LoginView built from the message argument and the username given to the constructor. The
 * subscription is removed and added again in the constructor and in OnAppearing, and removed in
 * OnDisappearing. The activity indicator and the HideActivityIndicator and AppResumed flags are
 * coordinated through shared Util and AppConstants state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.Converters;
using Humanizer;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSOLoginView : ContentPage
    {
        private readonly IActivityIndicator _activityIndicator;
        private string _username;

        public SSOLoginView(string username)
        {
            _username = username;
            InitializeComponent();

            // Unsubscribing first leaves one handler for the "Login" subscriber, even if another
            // page instance left one registered.
            UnsubscribeForMessages();
            SubscribeForMessages();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Cleared so the Android branch in OnAppearing leaves the indicator visible until
            // something sets this again.
            Util.Instance.AppResumed = false;
            ssoWebViewPage.Uri = Util.Instance.SSOIdentityProviderInfo.Url;
            ssoWebViewPage.IsSSOUri = true;

            string sessionid = null;
            // The remembered MFA session id is sent only if remembering is on and the stored
            // username matches, so a different user gets no header.
            if (Settings.RememberDeviceForMFA && Settings.UsernameForMFA == username)
            {
                sessionid = Settings.SessionIdForMFA;
            }

            if (sessionid != null)
            {
                Dictionary<string, string> header = new Dictionary<string, string> { { "x-mfa-remember", sessionid } };
                ssoWebViewPage.Header = header;
            }

            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                vwSSOWebView.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }

        protected override void OnAppearing()
        {
            // Shown first, then hidden at once on iOS when HideActivityIndicator is set, or on
            // Android when AppResumed is set.
            _activityIndicator.ShowActivityIndicator();

            base.OnAppearing();

            if (Device.RuntimePlatform == "iOS" && Util.Instance.HideActivityIndicator) _activityIndicator?.HideActivityIndicator();
            else if (Device.RuntimePlatform == "Android" && Util.Instance.AppResumed) _activityIndicator?.HideActivityIndicator();

            AppConstants.SubView = true;

            UnsubscribeForMessages();
            SubscribeForMessages();
        }

        protected override void OnDisappearing()
        {
            // Reset so the next iOS appearance keeps the indicator up unless the flag is set
            // again.
            Util.Instance.HideActivityIndicator = false;
            UnsubscribeForMessages();
            base.OnDisappearing();

            AppConstants.SubView = false;
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Listens for the message from the SSO login view
        /// </summary>
        private void SubscribeForMessages()
        {
            MessagingCenter.Subscribe<string, string>("Login", "SSOLogin", (sender, args) =>
            {
                // iOS wraps the login page in a navigation page, Android uses it directly, and any
                // other platform ignores the message.
                switch (Device.RuntimePlatform)
                {
                    case "iOS":
                        var navPage = new CustomNavigationPage(new LoginView(false, args, _username), true);
                        Application.Current.MainPage = navPage;
                        break;
                    case "Android":
                        var view = new LoginView(false, args, _username);

                        Application.Current.MainPage = view;
                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// Removes the subscriptions for the messages from the SSO Login view
        /// </summary>
        private void UnsubscribeForMessages()
        {
            MessagingCenter.Unsubscribe<string, string>("Login", "SSOLogin");
        }
    }
}
