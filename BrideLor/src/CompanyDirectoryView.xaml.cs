/*
 * Shows a company employee directory bound to a CompanyDirectoryViewModel and opens an
 * EmployeeProfileView when a row in either the full list or the search results is tapped. The
 * constructor makes the view model the BindingContext and keeps a typed reference that the
 * handlers use. When the last item of the list appears, the view model is asked to populate more
 * entries. Before navigating, a tap passes a session check, a network check and the ITapLock lock.
 * Search state is cleared after navigating from a search result and whenever the page disappears.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Humanizer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.Services;
using BrideLor.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyDirectoryView : ContentPage, ITapLock
	{
        public CompanyDirectoryViewModel _companyDirectoryViewModel;
        public TapLockVars TapLockVars { get; set; }

        public CompanyDirectoryView(CompanyDirectoryViewModel companyDirectoryViewModel) 
		{
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);

            BindingContext = companyDirectoryViewModel;
            // BindingContext was just set to the argument, so this field refers to the same view
            // model object.
            _companyDirectoryViewModel = (CompanyDirectoryViewModel)BindingContext;

            LoadUIControls();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Clear out the SelectItem if it isn't already cleared
            if (lvCompanyDirectory != null && lvCompanyDirectory.SelectedItem != null)
            {
                // Resetting the property to its default removes the highlight left on the row
                // tapped before navigating away.
                lvCompanyDirectory.ClearValue(ListView.SelectedItemProperty);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ClearSearch();
        }

        private void ScrollDirectoryList(object sender, ItemVisibilityEventArgs e)
        {
            // check if this is the last item
            if (!(lvCompanyDirectory.ItemsSource is IList<CompanyEmployee> items) || e.Item != items[items.Count - 1])
                return;

            _companyDirectoryViewModel.PopulateDirectoryListItems();
        }

        /// <summary>
        /// Sets the page title binding for iOS.
        /// </summary>
        private void LoadUIControls()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only iOS gets a title computed from the page's StyleId and binding context.
                vwCompanyDirectory.Title = ToolbarTitleValue.GetNewPageTitle(this.StyleId, this.BindingContext);
            }

            lblCompanyContacts.Text = ResourceHandler.GetPropertyValue("lblCompanyContacts");
        }
        
        /// <summary>
        /// The default null arguments let code call this as a plain method as well as an event
        /// handler.
        /// </summary>
        public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                _companyDirectoryViewModel?.LoadData(); 
            }
        }

        /// <summary>
        /// Used for navigating to the profiles of employees in the directory based on the search results.
        /// </summary>
        private async void SearchResultsListItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Because && short-circuits, the tap lock is taken only after search results exist and
            // the session check passes.
            if (_companyDirectoryViewModel.HasSearchResults && Util.Instance.HasValidSession(false) && this.AcquireTapLock())
            {
                // Navigate to the employee profile
                if (e.Item is DirectorySearchResultModel employee)
                {
                    // Reachability is checked after this call, and an unreachable network ends the
                    // handler without navigating.
                    BrideLorMainApp.DisplayNetworkError();

                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        return;
                    }

                    string eventName = "Viewed Employee Profile With Directory Search";
                    Dictionary<string, string> eventProps = new Dictionary<string, string>
                    {
                        { "employeeId", employee.EmployeeId },
                        { "name", employee.Name },
                    };
                    BrideLor.Logger.TrackEvent(eventName, eventProps);

                    // An empty string goes where the directory-list handler passes the employee's
                    // ProfilePicture.
                    await Navigation.PushAsync(new EmployeeProfileView(employee?.EmployeeId,
                                                                       string.Empty,
                                                                       _companyDirectoryViewModel._directoryConfig),
                                                                       false);

                    // Runs after the push completes, so the search box and results are empty when
                    // the user comes back.
                    ClearSearch();
                }
            }
        }

        /// <summary>
        /// Resets the search text, empties the result collection and hides the results, and is used
        /// by both OnDisappearing and the search-tap handler.
        /// </summary>
        private void ClearSearch()
        {
            _companyDirectoryViewModel.SearchText = String.Empty;
            _companyDirectoryViewModel.SearchResults.Clear();
            _companyDirectoryViewModel.IsSearchResultsVisible = false;
        }

        /// <summary>
        /// Used for navigating to the profiles of employees in the directory.
        /// </summary>
        private async void DirectoryListItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (Util.Instance.HasValidSession(false))
            {
                BrideLorMainApp.DisplayNetworkError();

                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    // The selection is cleared on the main thread so the same row can be tapped
                    // again once the network returns.
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        lvCompanyDirectory.ClearValue(ListView.SelectedItemProperty);
                    });

                    return;
                }

                if (args.Item == null)
                {
                    return;
                }

                // The lock is taken only after the network and null-item checks, so those early
                // returns never take it.
                if (this.AcquireTapLock())
                {
                    // The as cast yields null for any other item type, and the ?. accesses then
                    // pass null for the id and picture.
                    var employee = args.Item as CompanyEmployee;

                    BrideLor.Logger.TrackEvent("User Accessed Company Directory");
                    await Navigation.PushAsync(new EmployeeProfileView(employee?.EmployeeId,
                                                                        employee?.ProfilePicture,
                                                                        _companyDirectoryViewModel._directoryConfig),
                                                                        false);
                }
            }
        }
    }
}
