/*
 * Defines the page's parameterless constructor, which builds its layout from the XAML compiled
 * with this partial class.
 */
using System.Web;
using BrideLor.Models;
using BrideLor.Models.EditPersonalDetailsRequest;
using Refit;
using Telerik.XamarinForms.DataControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.MyProfile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditImmunizationView : ContentPage, ITapLock
	{
		public EditImmunizationView ()
		{
			// Named elements declared in the XAML stay null until this call creates them.
			InitializeComponent ();
		}
	}
}
