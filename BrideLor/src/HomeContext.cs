/*
 * Holds a HomeViewModel that stays null until InitializeHomeContent creates it; that method awaits
 * nothing, so it completes synchronously.
 */
using System.Threading.Tasks;

namespace BrideLor
{
    public class HomeContext
    {
        private HomeViewModel _homeViewModel;

        public HomeViewModel HomeViewModel { get { return _homeViewModel; } }

        public async Task InitializeHomeContent()
        {
            _homeViewModel = new HomeViewModel();
        }
    }
}
