using System;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The Android side menu. Entries run NavigationListViewModel.MenuTapped, which calls
    /// MenuSelection; the master-detail page listens to MenuSelectedEvent and
    /// MyProfileSelectedEvent and shows the chosen page.
    /// </summary>
    public partial class NavigationListView
    {
        private readonly NavigationListViewModel _viewModel;

        public TapLockVars TapLockVars { get; set; }

        public event EventHandler<string> MenuSelectedEvent;

        public event EventHandler MyProfileSelectedEvent;

        public NavigationListView()
        {
            InitializeComponent();
            BindingContext = _viewModel = new NavigationListViewModel(this);
            _viewModel.ShowHideNavigationMenuItems();

            // The client switcher (shown for a user of several clients) opens the client list.
            var clientSwitcherTap = new TapGestureRecognizer();
            clientSwitcherTap.Tapped += async (sender, e) => await Navigation.PushModalAsync(new ClientSelectionView());
            imgClientSwitcher.GestureRecognizers.Add(clientSwitcherTap);

            // The master-detail page reports which entry ended up showing (Home after a failure),
            // or asks to go back to the previous one after a cancelled sign-out.
            MessagingCenter.Unsubscribe<string, string>("NavigationListSelectedIndex", "SelectedMenuItem");
            MessagingCenter.Subscribe<string, string>("NavigationListSelectedIndex", "SelectedMenuItem", (sender, menuItem) =>
            {
                _viewModel.MenuSelected = menuItem;
            });
            MessagingCenter.Unsubscribe<string, string>("NavigationListSelectedIndex", "PreviousSelected");
            MessagingCenter.Subscribe<string, string>("NavigationListSelectedIndex", "PreviousSelected", (sender, args) =>
            {
                _viewModel.MenuSelected = _viewModel.PreviousMenuItem;
            });
        }

        public void MenuSelection(string menuSelected)
        {
            MenuSelectedEvent?.Invoke(this, menuSelected);
        }

        private void MyProfileSelected(object sender, EventArgs e)
        {
            if (!this.AcquireTapLock())
            {
                return;
            }

            try
            {
                _viewModel.MenuSelected = null;
                MyProfileSelectedEvent?.Invoke(this, e);
            }
            finally
            {
                this.ReleaseTapLock();
            }
        }
    }
}
