/*
 * Once the XAML loads, binds a new FaqViewModel and, on iOS only, sets the page title from its
 * StyleId and that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqView : ContentPage
    {
        public FaqView()
        {
            InitializeComponent();
            BindingContext = new FaqViewModel();
            // Must follow the BindingContext assignment, since the iOS title lookup reads it.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
            }
        }
    }
}
