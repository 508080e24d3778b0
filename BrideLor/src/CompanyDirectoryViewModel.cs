/*
 * Drives a paged, searchable company directory list for the current client. The constructor reads
 * the directory field configuration. LoadData then subscribes to the first page through
 * CompanyDirectoryLoader, whose OnNext runs Initialize on the main thread to reset the list, store
 * the page in dm and call PopulateDirectoryListItems. PopulateDirectoryListItems appends dm to
 * DirectoryListItems and at once starts LoadOnDemandData, which replaces dm with the next page and
 * advances PAGE_NUMBER, so each later populate call appends the page fetched by the one before.
 * HandleError uses PAGE_NUMBER to tell a failed first page from a failed later page, and search
 * runs separately from the search box's text-changed command.
 */
using BrideLor.Services;
using BrideLor.Services.Factory;
using System;
using System.Collections.Generic;
using System.Linq;
using BrideLor.ViewModels;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Connectivity;
using Xamarin.Forms;
using BrideLor.Interfaces;
using System.Collections.ObjectModel;

namespace BrideLor
{
    public class CompanyDirectoryViewModel : ViewModelBase, IObservableDataHandler<DirectoryModel>
    {
        #region Private Variables

        /// <summary>
        /// Next page number to request from the service. It starts at 1, is advanced by Initialize
        /// and by each non-null LoadOnDemandData result, and goes back to 1 when LoadOnDemandData
        /// finds no network; HandleError and PopulateDirectoryListItems treat 1 as the first page.
        /// </summary>
        int PAGE_NUMBER = 1;
        private readonly IActivityIndicator _activityIndicator;

        private readonly ICompanyDirectoryService _hrPrivateApi;
        private const int TRIGGER_COUNT = 2;
        /// <summary>
        /// Set by HandleError when a page after the first fails, so that the next
        /// PopulateDirectoryListItems shows a toast and appends nothing; LoadOnDemandData clears it
        /// again once it receives a page.
        /// </summary>
        private bool _isDataLoadingError;
        private ObservableRangeCollection<CompanyEmployee> _directoryListItems;
        /// <summary>
        /// Field toggles from the server, read once in the constructor to set picture and job title
        /// visibility.
        /// </summary>
        public DirectoryConfiguration _directoryConfig;
        /// <summary>
        /// Shared state the view binds to for the loading text, the error text and the retry state
        /// (DataRefresh); it is created in the constructor before LoadData sets its flags.
        /// </summary>
        private RefreshObject _refreshObj;
        private string _noRecordsText;

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }
        private bool _hasCompanyDirectoryData;
        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }

        public ICompanyDirectoryService HrPrivateApi => _hrPrivateApi;

        public ObservableRangeCollection<CompanyEmployee> DirectoryListItems
        {
            get => _directoryListItems;
            set
            {
                _directoryListItems = value;
                OnPropertyChanged("DirectoryListItems");
            }
        }
        public bool HasCompanyDirectoryData
        {
            get { return _hasCompanyDirectoryData; }
            set
            {
                _hasCompanyDirectoryData = value;
                OnPropertyChanged("HasCompanyDirectoryData");
            }
        }
        /// <summary>
        /// Buffer holding the most recently fetched page until PopulateDirectoryListItems appends
        /// it; LoadOnDemandData replaces it with a new list rather than adding to it.
        /// </summary>
        public List<CompanyEmployee> dm;

        /// <summary>
        /// Starts as an empty collection so SearchTextChanging can call Clear before any search has
        /// assigned one.
        /// </summary>
        private ObservableCollection<DirectorySearchResultModel> _searchResults = new ObservableCollection<DirectorySearchResultModel>();
        public ObservableCollection<DirectorySearchResultModel> SearchResults
        {
            get => _searchResults;
            set
            {
                _searchResults = value;
                OnPropertyChanged("SearchResults");
            }
        }

        private string _searchText = string.Empty;
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        private bool _isSearchResultsVisible;
        public bool IsSearchResultsVisible
        {
            get => _isSearchResultsVisible;
            set
            {
                _isSearchResultsVisible = value;
                OnPropertyChanged("IsSearchResultsVisible");
            }
        }

        private bool _isSearching;
        public bool IsSearching
        {
            get => _isSearching;
            set
            {
                _isSearching = value;
                OnPropertyChanged("IsSearching");
            }
        }
        private string _placeholderText = string.Empty;
        public string PlaceholderText
        {
            get => _placeholderText;
            set
            {
                _placeholderText = value;
                OnPropertyChanged("PlaceholderText");
            }
        }
        /// <summary>
        /// Set in the constructor from a control resource and then overwritten by LoadData from a
        /// property resource; Search uses it as the name of a placeholder row when nothing matches.
        /// </summary>
        public string NoSearchResultsText { get; set; }

        /// <summary>
        /// Bound to the search box; each text change runs SearchTextChanging with the event's
        /// TextChangedEventArgs.
        /// </summary>
        public ICommand SearchTextChangedCommand { get; private set; }

        private bool _hasSearchResults;
        public bool HasSearchResults
        {
            get
            {
                return _hasSearchResults;
            }

            set
            {
                _hasSearchResults = value;
                OnPropertyChanged("HasSearchResults");
            }
        }

        private bool _isProfilePictureVisible;
        private bool _isJobTitleVisible;
        private string _noJobTitleText;

        public bool IsProfilePictureVisible
        {
            get { return _isProfilePictureVisible; }
            set
            {
                _isProfilePictureVisible = value;
                OnPropertyChanged("IsProfilePictureVisible");
            }
        }

        public bool IsJobTitleVisible
        {
            get { return _isJobTitleVisible; }
            set
            {
                _isJobTitleVisible = value;
                OnPropertyChanged("IsJobTitleVisible");
            }
        }

        public string NoJobTitleText
        {
            get { return _noJobTitleText; }
            set
            {
                _noJobTitleText = value;
                OnPropertyChanged("NoJobTitleText");
            }
        } 

        #endregion

        #region Constructor
        public CompanyDirectoryViewModel(DirectoryConfiguration config)
        {
            _directoryConfig = config;
            // Looks for the field whose FieldName is exactly "Photo". A null config, a null Fields
            // array or no matching entry all give false, so the picture stays hidden unless the
            // server enables it.
            IsProfilePictureVisible = _directoryConfig?.Fields?.ToList().FirstOrDefault(e => e?.FieldName == "Photo")?.IsEnabled ?? false;

            // Same lookup for the "Job Title" field, with the same false default.
            IsJobTitleVisible = _directoryConfig?.Fields?.ToList().FirstOrDefault(e => e?.FieldName == "Job Title")?.IsEnabled ?? false;

            // The service must exist before LoadData runs at the end of the constructor, because
            // LoadData calls it through HrPrivateApi.
            _hrPrivateApi = ServiceFactory.CreateCompanyDirectoryService();

            RefreshObj = new RefreshObject();

            PlaceholderText = ResourceHandler.GetControlValue("plcSearchCompanyDirectory");

            NoJobTitleText = ResourceHandler.GetPropertyValue("lblNoJobTitle");

            NoSearchResultsText = ResourceHandler.GetControlValue("NoSearchResults");

            // The lambda awaits the search, so SearchTextChanging resets IsSearching only after
            // the results have been set.
            SearchTextChangedCommand = new Command<TextChangedEventArgs>(async (args) => { await SearchTextChanging(args); });

            dm = new List<CompanyEmployee>();

            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // Runs last because it needs RefreshObj, the service and the resource strings set
            // above. It only starts the subscription and returns without waiting for data.
            LoadData();
        }
        #endregion


        #region Data handlers
        private async Task SearchTextChanging(object args)
        {
            var eventArgs = args as TextChangedEventArgs;

            if (eventArgs != null)
            {
                // Trimmed so that spaces alone do not count toward the two-character minimum; for
                // example " a " becomes "a", which has length 1, so the results are cleared
                // instead of searched.
                var text = eventArgs.NewTextValue?.Trim();

                // Below two characters the results list is hidden and emptied. IsNullOrEmpty is
                // checked first, so a null text never reaches the length comparison.
                if (string.IsNullOrEmpty(text) || text?.Length < 2)
                {
                    IsSearchResultsVisible = false;

                    SearchResults.Clear();

                    HasSearchResults = false;

                    return;
                }
                else if (text.Length >= 2)
                {
                    // IsSearching returns to false after the await even when the call fails,
                    // because Search catches its own exceptions.
                    IsSearching = true;

                    await Search(text?.Trim());

                    IsSearching = false;
                }
            }
        }


        private async Task Search(string searchText)
        {
            try
            {
                // The await resumes on the calling context, so the property updates below run
                // there.
                var directorySearchResults = await _hrPrivateApi.SearchEmployeeDirectory(Util.Instance.SelectedClient.CompanyId, searchText);

                Logger.TrackEvent("Performed Directory Search:", new Dictionary<string, string>() { { "searchText", searchText } });

                // An empty result is replaced by a single row whose Name is NoSearchResultsText,
                // so the list still shows a message. HasSearchResults stays false so the view can
                // tell that row from a real match.
                if (directorySearchResults.Count == 0 && searchText.Length >= 2)
                {
                    HasSearchResults = false;

                    DirectorySearchResultModel ObjDirectorySearchResultModel = new DirectorySearchResultModel()
                    {
                        Name = NoSearchResultsText
                    };

                    directorySearchResults = new List<DirectorySearchResultModel>() { ObjDirectorySearchResultModel };

                    SearchResults = new ObservableCollection<DirectorySearchResultModel>(directorySearchResults);

                    IsSearchResultsVisible = true;
                }
                else if (searchText.Length < 2)
                {
                    HasSearchResults = false;

                    IsSearchResultsVisible = false;
                }
                else
                {
                    // For real matches the collection is replaced rather than refilled, which
                    // raises a single SearchResults change.
                    HasSearchResults = true;

                    SearchResults = new ObservableCollection<DirectorySearchResultModel>(directorySearchResults);

                    IsSearchResultsVisible = true;
                }
            }
            catch (AppNetworkError exc)
            {
                // A network failure shows the app-wide network error. Any other failure is logged
                // with the search text and leaves the previous results on screen.
                Logger.ReportException(exc);

                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.TrackEvent("Failure: Company Directory search API failed", new Dictionary<string, string> { { "Company Directory Search Error", searchText } });
                Logger.ReportException(exc);
            }
        }


        /// <summary>
        /// Fetches the next page into dm without blocking the calling thread. It does not add
        /// the page to DirectoryListItems; PopulateDirectoryListItems does that.
        /// </summary>
        public async void LoadOnDemandData()
        {

            try
            {
                // With no network the list is emptied, the retry state is shown with the
                // no-connection message and PAGE_NUMBER goes back to 1. The next load then starts
                // from the first page, and PopulateDirectoryListItems takes its first-page branch.
                if (!BrideLorMainApp.IsNetworkReachable)
                {
                    HasCompanyDirectoryData = false;
                    RefreshObj.IsNoRecordsTextVisible = false;

                    RefreshObj.DataRefresh = true;
                    RefreshObj.ErrorText = ResourceHandler.GetPropertyValue("NoConnectionMessage");
                    DirectoryListItems.Clear();
                    PAGE_NUMBER = 1;
                    return;
                } //no connection

                Logger.TrackEvent("Fetching directory records", new Dictionary<string, string> { { "pageNumber", PAGE_NUMBER.ToString() } });
                // dm is replaced before the await. If the service returns null, dm stays empty and
                // PAGE_NUMBER is not advanced, so the same page is requested on the next call.
                dm = new List<CompanyEmployee>();
                DirectoryModel model = await HrPrivateApi.GetCompanyDirectoryTask(Util.Instance.SelectedClient.CompanyId, PAGE_NUMBER);

                if (model == null)
                {
                    return;
                }

                // Advanced only after a non-null page. The error flag is then cleared so the next
                // PopulateDirectoryListItems appends this page.
                PAGE_NUMBER++;

                _isDataLoadingError = false;
                dm.Clear();
                dm = model.Employees.ToList();
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);

                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {

                Logger.ReportException(exc);
                // Whether this becomes the full retry state or only the page error flag depends on
                // PAGE_NUMBER at this moment; see HandleError.
                HandleError(exc);
            }
        }


        public void LoadData()
        {
            // Resets the screen to its loading state: the no-records text shows the loading
            // message, and the retry state stays off until a result or an error arrives.
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingCompanyDirectory");
            NoSearchResultsText = ResourceHandler.GetPropertyValue("NoSearchResults");
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblCompanyDirectoryRefreshError");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                Logger.TrackEvent("Fetching directory records", new Dictionary<string, string> { { "pageNumber", PAGE_NUMBER.ToString() } });
                // Subscribes for the first page. Results arrive through
                // CompanyDirectoryLoader.OnNext into Initialize, and failures through OnError into
                // HandleError; the catch blocks below only see exceptions thrown while
                // subscribing.
                HrPrivateApi.GetCompanyDirectoryObservable(Util.Instance.SelectedClient.CompanyId, PAGE_NUMBER)
                    .Subscribe(new CompanyDirectoryLoader(this));

                
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);

                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        /// <summary>
        /// Observer that forwards the service's directory stream to this view model. OnCompleted
        /// does nothing, so the end of the stream leaves the view as it is.
        /// </summary>
        private class CompanyDirectoryLoader : IObserver<DirectoryModel>
        {
            private readonly CompanyDirectoryViewModel _companyDirectoryViewModel;

            public CompanyDirectoryLoader(CompanyDirectoryViewModel companyDirectoryViewModel)
            {
                _companyDirectoryViewModel = companyDirectoryViewModel ?? throw new ArgumentNullException("companyDirectoryViewModel");
            }

            public void OnNext(DirectoryModel value) => _companyDirectoryViewModel.Initialize(value);

            public void OnError(Exception error) => _companyDirectoryViewModel.HandleError(error);

            public void OnCompleted() { }
        }

        public void Initialize(DirectoryModel data)
        {
            // Every update in this block runs on the main thread, where the bound properties and
            // the list are changed.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Cleared first so the list is hidden while the new data is checked.
                HasCompanyDirectoryData = false;

                // Only a page with at least one employee creates a fresh DirectoryListItems,
                // replacing any earlier list. An empty or null page sets the no-records message
                // and stops, and IsNoRecordsTextVisible is still true from LoadData, so the
                // message shows.
                if (data != null && data.Employees != null && data.Employees.Any())
                {
                    RefreshObj.IsNoRecordsTextVisible = false;
                    HasCompanyDirectoryData = true;
                    DirectoryListItems = new ObservableRangeCollection<CompanyEmployee>();
                }
                else
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoCompanyDirectoryRecords");
                    return;
                }

                // LoadData requested page 1, so advancing to 2 here makes the next
                // LoadOnDemandData fetch page 2. For this reason the populate call below takes its
                // later-page branch.
                PAGE_NUMBER++;
                dm = data.Employees.ToList<CompanyEmployee>();
                PopulateDirectoryListItems();
            });
        }

        public void PopulateDirectoryListItems()
        {

            // A previous page failed, so a toast is shown and nothing is appended or fetched;
            // paging stops here until the flag is cleared.
            if (_isDataLoadingError)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetControlValue("FailedAdditionalDirectoryRecords"));
                });
                return;
            }

            _isDataLoadingError = false;
            Device.BeginInvokeOnMainThread(() =>
            {

                // First-page branch, reached after LoadOnDemandData has reset PAGE_NUMBER to 1.
                // The activity indicator is shown around the append.
                if (PAGE_NUMBER == 1)
                {
                    _activityIndicator?.ShowActivityIndicator();

                    DirectoryListItems.AddRange(dm);

                    for(var i = 0; i < 1000000; i++) //wait for page to fully render before hiding indicator
                    { }

                    _activityIndicator?.HideActivityIndicator();
                }
                else
                {
                    DirectoryListItems.AddRange(dm);                    
                }
                // Starts fetching the next page into dm right after this one is appended;
                // LoadOnDemandData only fetches and never appends.
                LoadOnDemandData();

            });
        }

        /// <summary>
        /// A failure while PAGE_NUMBER is 1 means nothing is shown yet, so the list is hidden and
        /// the retry state turned on. A failure on a later page only sets the flag that makes the
        /// next PopulateDirectoryListItems show a toast.
        /// </summary>
        public void HandleError(Exception exc)
        {
            if (PAGE_NUMBER == 1)
            {
                HasCompanyDirectoryData = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            }
            else
            {
                _isDataLoadingError = true;
            }
        } 
        #endregion
    }
}
