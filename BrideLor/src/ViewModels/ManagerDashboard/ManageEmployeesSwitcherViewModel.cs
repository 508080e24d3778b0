/*
 * Backs a manager page that both switches between views and searches employees. The constructor
 * maps each enabled CurrentlyViewing value to a resource key, using the same flags and order as
 * the popup, and CurrentlyViewingValue turns the selected option into localized text. Text typed
 * into the search box reaches SearchTextChanging through SearchTextChangedCommand. That method
 * hides results for short input and otherwise awaits Search, which calls the employee search
 * service. Search publishes results only if they still fit the current SearchText. Setting
 * IsSearchResultsVisible also resizes two star-sized grid rows, with different values per
 * platform.
 */
using BrideLor.Helpers;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor.ViewModels.ManagerDashboard
{
    public class ManageEmployeesSwitcherViewModel : ViewModelBase
    {
        /// <summary>
        /// Minimum text length before a search runs. Each text change sets it to 1 when the text
        /// parses as an int and to 2 otherwise. Search reads it again after the service returns.
        /// </summary>
        int TRIGGER_COUNT = 2;
        /// <summary>
        /// Holds keys only for the enabled views and is filled once in the constructor.
        /// CurrentlyViewingValue looks the selected option up here.
        /// </summary>
        private readonly Dictionary<CurrentlyViewing, string> _pickerValues;

        private bool _isMyTeamVisible = true;
        private Dictionary<string, string> _arrowColorMap;
        private CurrentlyViewing _currentlyViewingOption;
        private bool _isManageTimeOffVisible;

        private ObservableCollection<MyTeamSearchResultsModel> _searchResults = new ObservableCollection<MyTeamSearchResultsModel>();
        private bool _isSearchResultsVisible;
        private bool _isSearching;
        private string _placeholderText;
        private string _searchText = string.Empty;
        private bool _hasSearchResults;
        /// <summary>
        /// These starting heights match the "results hidden" values in IsSearchResultsVisible: a
        /// 12:78 star split on iOS and 13:75 on other platforms.
        /// </summary>
        private GridLength _gridRow1Height = Device.RuntimePlatform == "iOS" ? new GridLength(12, GridUnitType.Star) : new GridLength(13, GridUnitType.Star);
        private GridLength _gridRow2Height = Device.RuntimePlatform == "iOS" ? new GridLength(78, GridUnitType.Star) : new GridLength(75, GridUnitType.Star);

        public Dictionary<string, string> ArrowColorMap
        {
            get => _arrowColorMap;
            set
            {
                _arrowColorMap = value;
                OnPropertyChanged();
            }
        }

        public string PageName => "ManageEmployees";

        public CurrentlyViewing CurrentlyViewingOption
        {
            get => _currentlyViewingOption;
            set
            {
                _currentlyViewingOption = value;
                // CurrentlyViewingValue is derived from this option, so it is notified here as
                // well.
                OnPropertyChanged(nameof(CurrentlyViewingOption));
                OnPropertyChanged(nameof(CurrentlyViewingValue));
            }
        }

        public string CurrentlyViewingValue
        {
            get
            {
                try
                {
                    // For an option with no entry in _pickerValues, GetValueOrDefault yields a
                    // null key. Any exception from the lookup or the resource call is logged, and
                    // the My Team label is returned instead.
                    return ResourceHandler.GetControlValue(_pickerValues.GetValueOrDefault(CurrentlyViewingOption));
                }
                catch (Exception e)
                {
                    Logger.ReportException(e);
                    return ResourceHandler.GetControlValue("MyTeam");
                }
            }
        }

        public bool IsMyTeamVisible
        {
            get => _isMyTeamVisible;
            set
            {
                _isMyTeamVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsManageTimeOffVisible
        {
            get => _isManageTimeOffVisible;
            set
            {
                _isManageTimeOffVisible = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<MyTeamSearchResultsModel> SearchResults
        {
            get => _searchResults;
            set
            {
                _searchResults = value;
                OnPropertyChanged(nameof(SearchResults));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged();
            }
        }

        public GridLength GridRow1Height
        {
            get => _gridRow1Height;
            set
            {
                _gridRow1Height = value;
                OnPropertyChanged();
            }
        }

        public GridLength GridRow2Height
        {
            get => _gridRow2Height;
            set
            {
                _gridRow2Height = value;
                OnPropertyChanged();
            }
        }

        public bool IsSearchResultsVisible
        {
            get => _isSearchResultsVisible;
            set
            {
                _isSearchResultsVisible = value;

                // When results are shown, row 1 collapses to 0 and row 2 grows: to 90 stars on iOS
                // and 88 elsewhere. Hiding results restores the starting split.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    GridRow1Height = _isSearchResultsVisible ? 0 : new GridLength(12, GridUnitType.Star);
                    GridRow2Height = _isSearchResultsVisible ? new GridLength(90, GridUnitType.Star) : new GridLength(78, GridUnitType.Star);
                }
                else
                {
                    GridRow1Height = _isSearchResultsVisible ? 0 : new GridLength(13, GridUnitType.Star);
                    GridRow2Height = _isSearchResultsVisible ? new GridLength(88, GridUnitType.Star) : new GridLength(75, GridUnitType.Star);
                }

                OnPropertyChanged();
            }
        }

        public bool IsSearching
        {
            get => _isSearching;
            set
            {
                _isSearching = value;
                OnPropertyChanged();
            }
        }

        public string PlaceholderText
        {
            get => _placeholderText;
            set
            {
                _placeholderText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This text becomes the name of a single placeholder row when a search returns nothing.
        /// </summary>
        public string NoSearchResultsText { get; set; }

        public bool HasSearchResults
        {
            get => _hasSearchResults;
            set
            {
                _hasSearchResults = value;
                OnPropertyChanged();
            }
        }

        public ManageEmployeesSwitcherViewModel()
        {
            PlaceholderText = ResourceHandler.GetControlValue("SearchPeople");

            var context = Util.Instance.AppContext;
            _pickerValues = new Dictionary<CurrentlyViewing, string>();
            if (context.ManageMyTeamVisible)
            {
                _pickerValues.Add(CurrentlyViewing.MyTeam, "MyTeam");
            }

            if (context.ManageTimeOffVisible)
            {
                _pickerValues.Add(CurrentlyViewing.ManageTimeOff, "TimeOffRequests");
            }

            if (context.ManageTimeCardApprovals)
            {
                _pickerValues.Add(CurrentlyViewing.ManageTimeCardApprovals, "ManageTimeCardApprovalsPicker");
            }

            if (context.ManageEmployeesVisible)
            {
                _pickerValues.Add(CurrentlyViewing.AllPeople, "AllPeople");
            }

            // Remove(1, 2) deletes the two characters after the first character of the gray hex
            // string; for example, "#FF112233" becomes "#112233". That shortened gray string is
            // the key, and the full blue hex string is its value.
            var colorMap = new Dictionary<string, string>
            {
                { AppConstants.ColorGray3.GetHexString().Remove(1, 2), AppConstants.ColorBlue2.GetHexString() }
            };

            ArrowColorMap = colorMap;
            NoSearchResultsText = ResourceHandler.GetControlValue("NoSearchResults");
        }

        /// <summary>
        /// Only resets SearchText. It does not clear SearchResults or change visibility itself, and
        /// it returns an already completed task.
        /// </summary>
        private Task<bool> ClearSearch()
        {
            SearchText = string.Empty;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Input that is not TextChangedEventArgs is ignored.
        /// </summary>
        private async Task SearchTextChanging(object args)
        {
            TextChangedEventArgs eventArgs = args as TextChangedEventArgs;

            if (eventArgs != null)
            {
                var newSearchText = eventArgs.NewTextValue;
                // For "7" the threshold is 1, so the search runs. For "a" it is 2, so the search
                // waits for a second character. "-5" also parses as an int and gets threshold 1.
                TRIGGER_COUNT = !int.TryParse(newSearchText, out int value) ? 2 : 1;

                // Text that is empty or too short hides the list, empties the current collection
                // in place and makes no service call.
                if (string.IsNullOrEmpty(newSearchText) || newSearchText?.Length < TRIGGER_COUNT)
                {
                    IsSearchResultsVisible = false;
                    SearchResults.Clear();
                    HasSearchResults = false;

                    return;
                }

                if (newSearchText?.Length >= TRIGGER_COUNT)
                {
                    // The text is trimmed before searching, so "ab " is sent as "ab". Search
                    // catches its own exceptions, so IsSearching is reset after it returns.
                    IsSearching = true;
                    await Search(newSearchText?.Trim());

                    IsSearching = false;
                }
            }
        }

        /// <summary>
        /// Code after the service call resumes on the calling (UI) thread.
        /// SearchText is checked again afterwards, so a response is dropped if the text changed
        /// while the request ran.
        /// </summary>
        private async Task Search(string searchText)
        {
            try
            {
                // Holds the exact text this request was sent with, so it can be compared with
                // SearchText once the response arrives.
                var queryString = searchText;

                ActiveClient activeClient = Util.Instance.SelectedClient;
                var searchParams = new EmployeeSearchParams
                {
                    searchterm = searchText
                };

                // new Guid throws FormatException when TenantId is not GUID text; that exception
                // and any other service failure land in the catch blocks below.
                List<MyTeamSearchResultsModel> searchResults = await ServiceFactory.CreateManageEmployeesService()
                                                                            .SearchEmployeeProfiles(activeClient.ClientId, new Guid(Util.Instance.TenantId), searchParams).ConfigureAwait(true);

                // The user may have shortened the text below the threshold while the request ran.
                // If so, the response is dropped and the event is not logged.
                if (SearchText?.Length < TRIGGER_COUNT)
                {
                    HasSearchResults = false;
                    IsSearchResultsVisible = false;

                    return;
                }

                Logger.TrackEvent("Performed Manageable Employees Search:", new Dictionary<string, string>
                {
                    { "searchText", searchText }
                });

                // An empty result is shown as one placeholder row with HasSearchResults left
                // false, so the view can tell it apart from real matches. This branch checks only
                // the length of the current text, not whether it still equals queryString.
                if (searchResults.Count == 0)
                {
                    if (SearchText?.Length >= TRIGGER_COUNT)
                    {
                        HasSearchResults = false;
                        MyTeamSearchResultsModel noResults = new MyTeamSearchResultsModel
                        {
                            FormattedEmployeeName = NoSearchResultsText
                        };

                        searchResults = new List<MyTeamSearchResultsModel> { noResults };
                        SearchResults = new ObservableCollection<MyTeamSearchResultsModel>(searchResults);
                        IsSearchResultsVisible = true;

                        return;
                    }
                }

                if (SearchText?.Length < TRIGGER_COUNT)
                {
                    HasSearchResults = false;
                    IsSearchResultsVisible = false;

                    return;
                }

                // Non-empty results replace the list only when the text is unchanged since the
                // request was sent.
                if (queryString == SearchText)
                {
                    HasSearchResults = true;
                    SearchResults = new ObservableCollection<MyTeamSearchResultsModel>(searchResults);
                    IsSearchResultsVisible = true;
                }
            }
            catch (AppNetworkError ee)
            {
                Logger.ReportException(ee);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.TrackEvent("Failure: Manageable Employees search API failed", new Dictionary<string, string>
                {
                    { "Manageable Employees Search Error", searchText }
                });
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Each read of this property returns a new Command that wraps SearchTextChanging.
        /// </summary>
        public ICommand SearchTextChangedCommand => new Command(async args => await SearchTextChanging(args));

        public ICommand ClearSearchCommand => new Command(async () => await ClearSearch());
    }
}
