/*
 * Code-behind for the terms-of-use page. It loads the XAML, binds a new TermsOfUseViewModel, then
 * sets the page title from StyleId on iOS only.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsOfUseView : ContentPage
	{
		public TermsOfUseView()
		{
			InitializeComponent();
			// Set before LoadUIControls, because the title helper receives BindingContext.
			BindingContext = new TermsOfUseViewModel();
			LoadUIControls();
		}

		private void LoadUIControls()
		{
			if(Device.RuntimePlatform == Device.iOS)
			{
				Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
			}
		}
	}
}
