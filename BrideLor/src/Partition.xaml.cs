/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace BrideLor
{
	public partial class Partition : ContentView
	{
		public Partition()
		{
			// Loads the XAML-declared children into this view.
			InitializeComponent();
		}
	}
}
