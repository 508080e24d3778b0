/*
 * Binds a NavigationListViewModel on first appearance, then swaps the app's main page for a menu
 * choice or the profile page; a menu choice that yields no page goes to the view model's error
 * handler.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// The iOS menu page (a footer tab): an entry replaces the main page with the chosen one.
    /// </summary>
    public partial class iOSNavigationListView
    {
        public TapLockVars TapLockVars { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A page that reappears keeps its view model, and the menu items are shown or hidden
            // before it is bound.
            if (!(BindingContext is NavigationListViewModel))
            {
                var viewModel = new NavigationListViewModel(this);
                viewModel.ShowHideNavigationMenuItems();
                BindingContext = viewModel;
            }
        }

        public void MenuSelection(string menuSelected)
        {
            // Result blocks this thread until the task finishes.
            var page = NavigationHelper.SetNavigationPage(menuSelected).Result;

            if (page == null)
            {
                (BindingContext as NavigationListViewModel)?.HandleError();
                return;
            }

            BrideLorMainApp.Instance.MainPage = page;
        }

        private void MyProfileSelected(object sender, EventArgs e)
        {
            // A second tap while the lock is held returns here, and finally releases the lock even
            // if building the page throws.
            if (!this.AcquireTapLock())
            {
                return;
            }

            try
            {
                BrideLorMainApp.Instance.MainPage = new CustomNavigationPage(new MyProfileView())
                {
                    PageName = "MyProfile",
                    ViewName = ResourceHandler.GetPropertyValue("lblMyProfile")
                };
            }
            finally
            {
                this.ReleaseTapLock();
            }
        }
    }
}
