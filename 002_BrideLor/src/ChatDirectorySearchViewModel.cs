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
        /// True while the filtered list holds only the "no results" placeholder row.
        /// </summary>
        public bool NoSearchResultsTextVisible => DirectoryListItems != null && DirectoryListItems.Count == 1 && DirectoryListItems[0].Id == Guid.Empty;

        public ICommand ClearSearchCommand { get; }

        /// <summary>
        /// The page filters on the entry's TextChanged itself; this only tracks that a search is on.
        /// </summary>
        public ICommand SearchTextChangedCommand { get; }

        public ICommand RetryCommand { get; }

        public ChatDirectorySearchViewModel()
        {
            ClearSearchCommand = new Command(() =>
            {
                SearchText = string.Empty;
                DirectoryListItems = FullDirectoryList;
            });
            SearchTextChangedCommand = new Command<TextChangedEventArgs>(args => IsSearching = !string.IsNullOrEmpty(args?.NewTextValue));
            RetryCommand = new Command(LoadData);
            LoadData();
        }

        public void LoadData()
        {
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblEmployeeContactsRefreshError");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoDataFound = false;
            RefreshObj.IsNoRecordsTextVisible = true;

            try
            {
                ServiceFactory.CreateMobileChatService()
                    .GetChatCompanyDirectoryObservable(Util.Instance.SelectedClient.ClientId)
                    .Subscribe(new DirectoryLoader(this));
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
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
        /// The signed-in user is left out of the list, which is sorted by name.
        /// </summary>
        private void Initialize(PaginatedResult<ContactModel> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var contacts = (data?.Results ?? new System.Collections.Generic.List<ContactModel>())
                    .Where(c => !string.Equals(c.Id.ToString(), Util.Instance.CurrentChatUserId, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(c => c.Name)
                    .ToList();
                FullDirectoryList = new ObservableCollection<ContactModel>(contacts);
                DirectoryListItems = FullDirectoryList;
                HasCompanyDirectoryData = contacts.Any();
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.IsNoDataFound = !contacts.Any();
            });
        }

        private void HandleError(Exception exc)
        {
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
            foreach (var contact in FullDirectoryList?.Where(c => c.PhotoUrl == photoUrl) ?? Enumerable.Empty<ContactModel>())
            {
                contact.PhotoUrl = null;
            }
        }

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
                Logger.ReportException(error);
                _vm.HandleError(error);
            }

            public void OnCompleted() { }
        }
    }
}
