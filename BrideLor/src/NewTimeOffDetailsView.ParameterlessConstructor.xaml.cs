/*
 * Supplies a parameterless constructor that builds this page from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewTimeOffDetailsView : ContentPage
	{
		public NewTimeOffDetailsView()
		{
			InitializeComponent();
		}
	}
}
