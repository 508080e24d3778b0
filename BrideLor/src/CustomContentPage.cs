/*
 * Derives from ContentPage without adding any members or behavior.
 */
using Refit;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomContentPage : ContentPage
    {
        public CustomContentPage()
        {

        }
    }
}
