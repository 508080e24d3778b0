/*
 * Xamarin.Forms page whose constructor builds its layout from the paired XAML.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class iOSNavigationListView : ContentPage, ITapLock
    {
        public iOSNavigationListView()
        {
            // Builds the XAML-declared controls; they are unset until this runs.
            InitializeComponent();
        }
    }
}
