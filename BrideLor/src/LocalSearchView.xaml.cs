/*
 * Shows a list of lookup items, narrows it as the search text changes, and reports a tapped item
 * to subscribers. The constructor stores the title and items, then LoadUIControls wires the back
 * area and search bar and binds the full list through LoadData. A tap must pass a session check
 * and the tap lock; it then marks the item selected, publishes it through MessagingCenter and
 * closes the page. Filtering always starts from _items, so clearing the search brings back the
 * whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrideLor.Models.Time;

namespace BrideLor
{

    public partial class LocalSearchView : ContentPage, ITapLock
    {
        public string _pageTitle;
        public SearchBar _searchBar;
        private List<LookupItem> _items;
        private readonly IActivityIndicator _activityIndicator;

        public TapLockVars TapLockVars { get; set; }

        public LocalSearchView(string pageTitle, List<LookupItem> items)
        {
            InitializeComponent();
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            AppConstants.SubView = false;

            _pageTitle = pageTitle;
            // A null list becomes an empty one, so binding and filtering have a list to work on.
            _items = items ?? new List<LookupItem>();
            LoadUIControls();
        }

        public void LookupItemTapped(object sender, ItemTappedEventArgs args)
        {
            if (!Util.Instance.HasValidSession(false))
            {
                return;
            }

            // Returning when the lock is not acquired keeps a repeated tap from sending a second
            // selection.
            if (!this.AcquireTapLock())
            {
                return;
            }

            _activityIndicator.ShowActivityIndicator();
            ((LookupItem)args.Item).IsSelected = true;
            // Receivers match on the message name together with the string and LookupItem type
            // pair.
            MessagingCenter.Send<string, LookupItem>("LocalSearchSelectedIndex", "LookupItemSelectedIndex", (LookupItem)args.Item);
            ClosePage();
        }

        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        private void LoadUIControls()
        {
            try
            {
                var tapBack = new TapGestureRecognizer();
                tapBack.Tapped += ClosePage;
                BackTouchArea.GestureRecognizers.Add(tapBack);

                TitleLabel.Text = _pageTitle;
                TitleLabel.Style = DeviceStyles.GetStyle_FeedbackToolbarTitle();

                LoadData();

                // The handlers are attached only when the named search bar is found; otherwise the
                // list stays unfiltered.
                _searchBar = this.FindByName<SearchBar>("searchCodes");

                if (_searchBar != null)
                {
                    _searchBar.SearchButtonPressed += (object sender, EventArgs args) => {

                        SearchForData();
                    };
                    _searchBar.TextChanged += (object sender, TextChangedEventArgs args) => {

                        SearchForData();
                    };

                    _searchBar.Placeholder = ResourceHandler.GetControlValue("lblSearch");
                    _searchBar.Style = DeviceStyles.GetStyle_SearchBar();
                }
                _activityIndicator.HideActivityIndicator();
            }
            catch(Exception e)
            {
                // Errors are logged and the indicator is hidden so setup failures do not leave it
                // showing.
                Logger.ReportException(e);
                _activityIndicator.HideActivityIndicator();
            }
        }

        private void SearchForData()
        {
            var searchText = _searchBar.Text;
            if (!string.IsNullOrEmpty(searchText))
            {
                // Both sides are lowercased, so the text "ab" matches the display name "Tab".
                lvLookupItems.ItemsSource = _items.Where(e => e.DisplayName.ToLower().Contains(searchText.ToLower())).ToList();
            }
            else
            {
                // Null or empty text rebinds the original list itself.
                lvLookupItems.ItemsSource = _items;
            }
        }

        private void LoadData()
        {
            lvLookupItems.ItemsSource = _items;
        }
    }
}
