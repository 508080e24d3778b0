/*
 * Backs the chat contact search page. The constructor calls LoadData, which subscribes a
 * DirectoryLoader to the directory observable; its OnNext and OnError pass the result to
 * Initialize or HandleError, which update the state on the main thread. FullDirectoryList holds
 * the whole directory, filtered and sorted, while DirectoryListItems is what the page shows:
 * either that same collection or a new one from a server search. A search result is applied only
 * if its term still equals SearchText. RefreshObj carries the loading, empty and error flags for
 * the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Zallaria.Mobile.Chat.Models.v1;

namespace BrideLor
{
    /// <summary>
    /// The chat contact picker: loads the company chat directory (GetChatCompanyDirectoryObservable)
    /// and holds the full list and the filtered list the page shows.
    /// </summary>
    public class ChatDirectorySearchViewModel : ViewModelBase
    {
        /// <summary>
        /// This can be the same instance as _fullDirectoryList (after a load, a clear or an empty
        /// search) or a separate collection from a search.
        /// </summary>
        private ObservableCollection<ContactModel> _directoryListItems;
        private ObservableCollection<ContactModel> _fullDirectoryList;
        private bool _hasCompanyDirectoryData;
        private bool _isSearching;
        private string _searchText;

        public RefreshObject RefreshObj { get; } = new RefreshObject();

        public ObservableCollection<ContactModel> DirectoryListItems
        {
            get => _directoryListItems;
            set
            {
                _directoryListItems = value;
                OnPropertyChanged();
                // Setting the list also raises NoSearchResultsTextVisible, which depends on it.
                // SearchText's setter does not raise it, so the no-results text updates only when
                // the list is replaced.
                OnPropertyChanged(nameof(NoSearchResultsTextVisible));
            }
        }

        public ObservableCollection<ContactModel> FullDirectoryList
        {
            get => _fullDirectoryList;
            set
            {
                _fullDirectoryList = value;
                OnPropertyChanged();
            }
        }

        public bool HasCompanyDirectoryData
        {
            get => _hasCompanyDirectoryData;
            set
            {
                _hasCompanyDirectoryData = value;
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

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when a search found nobody.
        /// </summary>
        public bool NoSearchResultsTextVisible => !string.IsNullOrEmpty(SearchText) && DirectoryListItems != null && DirectoryListItems.Count == 0;

        public ICommand ClearSearchCommand { get; }

        /// <summary>
        /// Each change of the search text asks the directory for the matching contacts; an empty text
        /// shows the whole directory again.
        /// </summary>
        public ICommand SearchTextChangedCommand { get; }

        public ICommand RetryCommand { get; }

        public ChatDirectorySearchViewModel()
        {
            // Clearing shows the full directory directly, without a server call.
            ClearSearchCommand = new Command(() =>
            {
                SearchText = string.Empty;
                DirectoryListItems = FullDirectoryList;
            });
            // Null event args pass a null term, which Search treats like empty text.
            SearchTextChangedCommand = new Command<TextChangedEventArgs>(args => Search(args?.NewTextValue));
            RetryCommand = new Command(LoadData);
            // Loading starts as soon as the view model is created. A null
            // Util.Instance.SelectedClient makes LoadData throw, and the general catch sends that
            // to HandleError.
            LoadData();
        }

        public void LoadData()
        {
            // The flags are set to their loading values before each attempt; Initialize or
            // HandleError later sets IsNoRecordsTextVisible to false.
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblEmployeeContactsRefreshError");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoDataFound = false;
            RefreshObj.IsNoRecordsTextVisible = true;

            try
            {
                // Subscribe returns at once, so these catches see only errors thrown while
                // creating the service or subscribing. Errors from the stream arrive in
                // DirectoryLoader.OnError.
                ServiceFactory.CreateMobileChatService()
                    .GetChatCompanyDirectoryObservable(Util.Instance.SelectedClient.ClientId)
                    .Subscribe(new DirectoryLoader(this));
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                // Only an AppNetworkError also shows the app's network error message; other
                // exceptions are logged and handled without it.
                BrideLorMainApp.DisplayNetworkError();
                HandleError(exc);
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        /// <summary>
        /// A reply to an older text than the one in the box is dropped.
        /// </summary>
        public async void Search(string term)
        {
            // Whitespace-only text counts as empty; for example, "  " restores the full directory
            // without a request.
            if (string.IsNullOrWhiteSpace(term))
            {
                IsSearching = false;
                DirectoryListItems = FullDirectoryList;
                return;
            }

            IsSearching = true;
            try
            {
                // The request uses the trimmed term, but the untrimmed term is the one compared
                // with SearchText below.
                var found = await ServiceFactory.CreateMobileChatService().SearchChatCompanyDirectoryObservable(Util.Instance.SelectedClient.ClientId, term.Trim());
                // For example, typing "an" and then "ann" starts two requests; if the "an" reply
                // arrives after SearchText has become "ann", that reply is ignored.
                if (term == SearchText)
                {
                    // The same rules as the first load apply: the user's own id is removed by a
                    // case-insensitive match, and the list is ordered by Name.
                    DirectoryListItems = new ObservableCollection<ContactModel>(found
                        .Where(c => !string.Equals(c.Id.ToString(), Util.Instance.CurrentChatUserId, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(c => c.Name));
                }
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
            }
            finally
            {
                // IsSearching turns false when any request ends, even an older one while a newer
                // request is still pending.
                IsSearching = false;
            }
        }

        /// <summary>
        /// The signed-in user is left out of the list, which is sorted by name.
        /// </summary>
        private void Initialize(PaginatedResult<ContactModel> data)
        {
            // The callback's thread depends on the observable, so all bound properties are set on
            // the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null result or null Results gives an empty list, which sets
                // HasCompanyDirectoryData to false and IsNoDataFound to true.
                var contacts = (data?.Results ?? new System.Collections.Generic.List<ContactModel>())
                    .Where(c => !string.Equals(c.Id.ToString(), Util.Instance.CurrentChatUserId, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(c => c.Name)
                    .ToList();
                FullDirectoryList = new ObservableCollection<ContactModel>(contacts);
                // Both properties then point at one collection, so a change to a contact such as
                // its PhotoUrl is seen through either of them.
                DirectoryListItems = FullDirectoryList;
                HasCompanyDirectoryData = contacts.Any();
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.IsNoDataFound = !contacts.Any();
            });
        }

        private void HandleError(Exception exc)
        {
            // A failure leaves any earlier list in place; it only clears HasCompanyDirectoryData
            // and sets DataRefresh.
            Device.BeginInvokeOnMainThread(() =>
            {
                HasCompanyDirectoryData = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
            });
        }

        /// <summary>
        /// A contact whose photo failed to load is shown without it (initials only).
        /// </summary>
        public void ShowInitialsWhenImageLoadFails(string photoUrl)
        {
            // Before the first load FullDirectoryList is null and nothing happens. Every contact
            // with the same URL is changed, not just the first one.
            foreach (var contact in FullDirectoryList?.Where(c => c.PhotoUrl == photoUrl) ?? Enumerable.Empty<ContactModel>())
            {
                contact.PhotoUrl = null;
            }
        }

        /// <summary>
        /// Connects the observable stream to the view model. Each value replaces the whole list, so
        /// if several values arrive, the last one stays.
        /// </summary>
        private class DirectoryLoader : IObserver<PaginatedResult<ContactModel>>
        {
            private readonly ChatDirectorySearchViewModel _vm;

            public DirectoryLoader(ChatDirectorySearchViewModel vm)
            {
                _vm = vm;
            }

            public void OnNext(PaginatedResult<ContactModel> value) => _vm.Initialize(value);

            public void OnError(Exception error)
            {
                // A stream error is logged and handled as a failed load, but without the network
                // error message that LoadData shows for an AppNetworkError.
                Logger.ReportException(error);
                _vm.HandleError(error);
            }

            /// <summary>
            /// Completion needs no action; the list stays as the last OnNext left it.
            /// </summary>
            public void OnCompleted() { }
        }
    }
}
