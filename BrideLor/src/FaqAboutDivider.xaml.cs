/*
 * Code-behind for a XAML content view; its constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class FaqAboutDivider : ContentView
    {
		public FaqAboutDivider()
		{
			InitializeComponent();
		}
    }
}
