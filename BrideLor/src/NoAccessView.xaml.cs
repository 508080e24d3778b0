/*
 * Page shown when the user has no access to the app. The constructor builds the XAML, wires tap
 * gestures on two named elements and fills the labels from resource strings, choosing the main
 * message by whether the employee is terminated. One tap opens a web view at the configured web
 * URL joined with a device-setting path. The other asks for confirmation before logging out.
 */
using System;

using BrideLor.Configuration;
using BrideLor.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoAccessView : ContentPage
    {
        public NoAccessView(bool isTerminated)
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the named controls it uses are only
            // created there.
            LoadUIControls(isTerminated);
        }
        public void GoToZallaria(object sender, EventArgs args)
        {
            var webUri = ResourceHandler.GetDeviceSettingValue("ZallariaUrl");
            // Plain string concatenation, so the base URL and the setting value must already join
            // into a valid address.
            DependencyService.Get<IWebView>().LoadWebView(AppConfiguration.Instance.WebUrl + $"{webUri}");
        }

        public void Signout(object sender, EventArgs args)
        {
            Logout();
        }

        void LoadUIControls(bool isTerminated)
        {
            var goToZallariaTapped = new TapGestureRecognizer();
            goToZallariaTapped.Tapped += GoToZallaria;
            rfGoToZallaria.GestureRecognizers.Add(goToZallariaTapped);

            var signOutTapped = new TapGestureRecognizer();
            signOutTapped.Tapped += Signout;
            rfSignout.GestureRecognizers.Add(signOutTapped);
            if(isTerminated)
            {
                lblNoAccessEmployee.Text = ResourceHandler.GetPropertyValue("lblTerminatedEmployee");
            }
            else
            {
                lblNoAccessEmployee.Text = ResourceHandler.GetPropertyValue("ProfileRetrievalError");
            }
            
            lblGoToZallaria.Text = ResourceHandler.GetPropertyValue("lblGoToZallaria");
            lblSignout.Text = ResourceHandler.GetPropertyValue("lblSignout");
        }

        /// <summary>
        /// Async void: Signout returns before the dialog closes, and exceptions here cannot be
        /// caught by the caller.
        /// </summary>
        async void Logout()
        {
            // The result is true only when the Yes (accept) button is chosen.
            bool response = await DisplayAlert(ResourceHandler.GetPropertyValue("AlertTitle"), ResourceHandler.GetPropertyValue("LogoutMsg"), ResourceHandler.GetPropertyValue("AlertYes"), ResourceHandler.GetPropertyValue("AlertNo"));
            if (response)
            {
                Util.Instance.LogoutApp(this);
            }
            else
            {
                // On No, it only publishes this message for whatever subscribes to it and stays on
                // the page.
                MessagingCenter.Send<string, string>("NavigationListSelectedIndex", "PreviousSelected", "Previous");
            }
        }
    }
}
