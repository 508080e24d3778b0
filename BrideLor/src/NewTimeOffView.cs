/*
 * Nests a row template in the page, holding an object array and a reference back to that page.
 */
using Xamarin.Forms;


namespace BrideLor
{
	
	public partial class NewTimeOffView : ContentPage, ITapLock
	{	
		private sealed partial class RequestRowTemplate
		{
			internal object[] parentValues;
			internal NewTimeOffView root;

			public RequestRowTemplate ()
			{
			}
		}
	}
}
