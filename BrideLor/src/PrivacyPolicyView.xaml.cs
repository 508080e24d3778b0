/*
 * Shows a Xamarin.Forms page bound to a new PrivacyPolicyViewModel, and on iOS only sets its title
 * from ToolbarTitleValue.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyView : ContentPage
    {
        public PrivacyPolicyView()
		{
			InitializeComponent();
			BindingContext = new PrivacyPolicyViewModel();
            // This runs after BindingContext is assigned because the iOS title lookup receives
            // that context.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
            }
        }
    }
}
