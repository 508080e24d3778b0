/*
 * Shows an announcement page bound to an AnnouncementViewModel, styling its title and text labels
 * in code. Showing the page sends an "OnMetadata" message and closing it sends "OffMetadata". When
 * the announcement is not blocking, a button appears that replaces the app's main page with the
 * login screen.
 */
using System;
using BrideLor.ViewModels.UpdateService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnnouncementView : ContentPage
    {
        private AnnouncementViewModel _announcementViewModel;

        public AnnouncementView()
        {
        }

        public AnnouncementView(AnnouncementViewModel announcementViewModel, ContentPage parent = null)
        {
            this.BindingContext = announcementViewModel;
            _announcementViewModel = announcementViewModel;
            ParentPage = null;

            // InitializeComponent must run before LoadUIControls, which reads the XAML-named
            // controls that it creates.
            InitializeComponent();
            LoadUIControls();
        }

        ContentPage ParentPage { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Sends with the string "Announcement" as sender, so only subscribers registered for a
            // string sender receive it.
            MessagingCenter.Send("Announcement", "OnMetadata");
        }

        /// <summary>
        /// The optional parameters let this serve as a Clicked handler and also be called directly.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            MessagingCenter.Send("Announcement", "OffMetadata");
            // Assigning MainPage discards this page and its navigation stack instead of popping
            // it.
            Application.Current.MainPage = new CustomNavigationPage(new LoginView(true), true);
        }

        private void LoadUIControls()
        {
            AnnouncementTitle.Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 },
                    new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font28 },
                    new Setter { Property = Label.FontFamilyProperty, Value = DeviceStyles.GetDeviceFontFamily_Light() }
                }
            };

            AnnouncementText.Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty,    Value = AppConstants.ColorGray2 },
                    new Setter { Property = Label.FontSizeProperty,     Value = AppConstants.Font16 },
                    new Setter { Property = Label.FontFamilyProperty,    Value = DeviceStyles.GetDeviceFontFamily() }
                }
            };

            // For a blocking announcement, the button keeps its XAML settings and no Clicked
            // handler is attached here.
            if (!_announcementViewModel.IsBlocking)
            {
                goToLoginButton.Text = ResourceHandler.GetPropertyValue("btnGoToLogin");
                goToLoginButton.Style = DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font16, 42);
                goToLoginButton.Clicked += ClosePage;
                goToLoginButton.IsVisible = true;
            }
        }
    }
}
