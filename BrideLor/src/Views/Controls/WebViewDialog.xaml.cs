/*
 * Shows a web page from the view model's URL and headers under a titled toolbar whose back arrow
 * closes the page; the constructor binds the view model, builds the XAML, then fills the named
 * controls from it.
 */
using System;
using BrideLor.Helpers;
using BrideLor.ViewModels.Controls;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace BrideLor.Views.Controls
{
    public partial class WebViewDialog : ContentPage
    {
        private readonly WebViewDialogViewModel _viewModel;

        public WebViewDialog(WebViewDialogViewModel viewModel)
        {
            _viewModel = viewModel;
            BindingContext = _viewModel;
            InitializeComponent();
            // Must follow InitializeComponent, since the named controls exist only after it.
            LoadUIControls();
        }

        /// <summary>
        /// Optional parameters let this serve both as a Tapped handler and as a direct call.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        private void LoadUIControls()
        {
            TitleLabel.Text = _viewModel.Title;
            TitleLabel.Style = DeviceStyles.GetStyle_FeedbackToolbarTitle();
            CancelButton.Source = ImageResourceExtension.GetGenericImageSource("back_arrow");
            CancelButton.IsVisible = true;
            webViewPage.Uri = _viewModel.Url;
            webViewPage.Header = _viewModel.Headers;
            TapGestureRecognizer tapGesture = new TapGestureRecognizer();
            // The tap is attached to CancelTouchArea, not to the image.
            tapGesture.Tapped += ClosePage;
            CancelTouchArea.GestureRecognizers.Add(tapGesture);
        }
    }
}
