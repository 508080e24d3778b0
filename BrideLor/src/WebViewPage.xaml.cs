/*
 * Hosts a web view opened at a given URL with extra request headers. It shows the activity
 * indicator whenever the page appears and hides it at once only when a platform-specific flag in
 * Util.Instance allows. While visible, the page sets AppConstants.SubView to true, and it clears
 * that flag on leaving.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        readonly IActivityIndicator _activityIndicator;

        public WebViewPage(string changePasswordUrl,Dictionary<string,string> headers)
        {
            InitializeComponent();            
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // Cleared here so the Android branch of OnAppearing keeps the indicator up unless
            // AppResumed is set true again before the page appears.
            Util.Instance.AppResumed = false;
            webViewPage.Uri = changePasswordUrl;
            webViewPage.Header = headers;
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }
        
        protected override void OnAppearing()
        {
            // Shown first, so it stays visible unless the platform check below hides it.
            _activityIndicator.ShowActivityIndicator();

            base.OnAppearing();
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    if (Util.Instance.HideActivityIndicator)
                    {
                        _activityIndicator?.HideActivityIndicator();
                    }
                    break;
                case Device.Android:
                    if (Util.Instance.AppResumed)
                    {
                        _activityIndicator?.HideActivityIndicator();
                    }
                    break;
            }
            AppConstants.SubView = true;
        }

        protected override void OnDisappearing()
        {
            // Reset so the next appearance on iOS keeps the indicator unless the flag is set
            // again.
            Util.Instance.HideActivityIndicator = false;

            base.OnDisappearing();
            AppConstants.SubView = false;
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
