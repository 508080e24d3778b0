/*
 * Builds the about page from its XAML, creates a view model that receives the page itself, binds
 * it, then on iOS only sets the page title.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using static Xamarin.Forms.PlatformConfiguration.WindowsSpecific.Page;

namespace BrideLor
{
    public partial class AboutAppView : ContentPage
    {
        private readonly AboutAppViewModel _aboutAppViewModel;

        public AboutAppView()
        {
            InitializeComponent();

            _aboutAppViewModel = new AboutAppViewModel(this);
            BindingContext = _aboutAppViewModel;

            // Must follow the BindingContext assignment, because the title lookup is passed
            // BindingContext.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            // On other platforms the title is left as it is.
            if (Device.RuntimePlatform == Device.iOS)
                this.FindByName<ContentPage>("vwAboutApp").Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
        }
    }
}
