using BrideLor.Models.Accounts;
using BrideLor.Services.Dashboard;
using BrideLor.Services.User;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class iOSNavigationListView : ContentPage, ITapLock
    {
        /// <summary>
        /// Tap handling such as MyProfileSelected is wired from the XAML, not here.
        /// </summary>
        public iOSNavigationListView()
        {
            InitializeComponent();
        }
    }
}
