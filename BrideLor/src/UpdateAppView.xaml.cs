/*
 * Content page that binds the given view model, styles its two labels in code and fills its two
 * button captions from a resource lookup. It broadcasts one MessagingCenter message when it
 * appears and another when it is closed, and closing replaces the app's root page with a login
 * screen.
 */
using BrideLor.Helpers;
using BrideLor.ViewModels.UpdateService;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateAppView : ContentPage
	{
        ContentPage ParentPage { get; set; }

        public UpdateAppView(UpdateAppViewModel updateAppViewModel)
        {
            BindingContext = updateAppViewModel;
            ParentPage = null;
            InitializeComponent();
            // This must follow InitializeComponent, since the named labels and buttons it uses are
            // created there.
            this.LoadUIControls();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribers must listen for string senders with the message "OnMetadata"; ClosePage
            // sends the matching "OffMetadata".
            MessagingCenter.Send("UpdateApp", "OnMetadata");
        }

        /// <summary>
        /// The optional parameters let this serve as a Clicked handler and also be called directly
        /// with no arguments.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            MessagingCenter.Send("UpdateApp", "OffMetadata");
            // This replaces the main page instead of popping, so the user cannot navigate back to
            // this page.
            Application.Current.MainPage = new CustomNavigationPage(new LoginView(true, null, null), true);
        }

        void LoadUIControls()
        {
            UpdateAppTitle.Style = new Style(typeof(Label))
            {
                Setters = {
                        new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                        new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font18 },
                        new Setter { Property = Label.FontFamilyProperty, Value = DeviceStyles.GetDeviceFontFamily() }
                    }
            };

            UpdateAppMessage.Style = new Style(typeof(Label))
            {
                Setters = {
                        new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray2 },
                        new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font13 },
                        new Setter { Property = Label.FontFamilyProperty, Value = DeviceStyles.GetDeviceFontFamily_Light() }
                    }
            };

            LaterButton.Text = ResourceHandler.GetPropertyValue("lblUpdateLaterButton");
            LaterButton.Clicked += ClosePage;

            UpdateNowButton.Text = ResourceHandler.GetPropertyValue("lblUpdateNowButton");
        }
	}
}
