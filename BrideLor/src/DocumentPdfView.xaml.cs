/*
 * Shows a downloaded PDF from a local path in a CustomWebView and adds a platform-specific share
 * button to the toolbar. Tapping share checks storage permission and asks the user before
 * requesting it. When permission is granted, it opens the platform share sheet through
 * DependencyService; when it is still missing, it offers to open the app settings. OnAppearing and
 * OnDisappearing set and clear the shared AppConstants.SubView flag while the page is shown.
 */
using System;
using System.Linq;
using BrideLor.Helpers;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class DocumentPdfView : ContentPage
    {
        private string _filePath;

        public DocumentPdfView(string filePath)
        {
            InitializeComponent();
            _filePath = filePath;
            // The local file path is given to the web view through its bindable Uri property.
            pdfWebView.Uri = _filePath;
            // The share item is added only when the toolbar is empty, and SharePdf is attached to
            // the first toolbar item.
            if (ToolbarItems.ToList().Count == 0)
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // Text holds the key "btnShare", and the icon file differs per platform.
                        ToolbarItems.Add(new ToolbarItem { Text = "btnShare", Icon = "ic_share_white_36.png" });
                        break;

                    case Device.Android:
                        ToolbarItems.Add(new ToolbarItem { Text = "btnShare", Icon = "ic_share_36.png" });
                        break;
                }
                ToolbarItems[0].Clicked += SharePdf;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppConstants.SubView = false;
        }

        async void SharePdf(object sender, EventArgs args)
        {
            try
            {
                PermissionStatus status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if(status != PermissionStatus.Granted)
                {
                    // DisplayAlert returns true for the accept button, so only the OK choice goes
                    // on to the system permission request. The don't-allow choice leaves the
                    // status unchanged and falls through to the settings prompt.
                    if(await DisplayAlert(ResourceHandler.GetPropertyValue("SharePermsTitle"), ResourceHandler.GetPropertyValue("SharePermsDesc"), ResourceHandler.GetPropertyValue("AlertOk"), ResourceHandler.GetPropertyValue("SharePermsDontAllow")))
                    {
                        status = await PermissionsHelper.CheckPermissions(Permission.Storage);
                    }
                }

                if (status == PermissionStatus.Granted)
                {
                    // IShareable is resolved at tap time, so each platform needs a registered
                    // implementation for sharing to work.
                    DependencyService.Get<Interfaces.IShareable>().OpenShareIntent(_filePath);
                }
                else
                {
                    if(await DisplayAlert("", ResourceHandler.GetPropertyValue("SharePermsFinalDesc"), ResourceHandler.GetPropertyValue("SharePermsFinalAppSettings"), ResourceHandler.GetPropertyValue("lblCancel")))
                    {
                        // Sends the user to the app settings, the only route left once the
                        // permission request was declined or denied.
                        CrossPermissions.Current.OpenAppSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null DependencyService result, is logged,
                // and the tap then does nothing more.
                Logger.ReportException(ex);
            }
        }
    }
}
