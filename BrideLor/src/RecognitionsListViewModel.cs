/*
 * Backs a recognitions feed: a bindable, pageable list plus the flags that switch between the
 * list, empty, error and refreshing views. Loading is chained through observables. LoadBadges
 * subscribes a BadgesLoader whose result reaches Initialize(badges), which stores the badges and
 * calls LoadData. LoadData subscribes a RecognitionsLoader whose result or error reaches
 * Initialize(recognitions) or HandleError. LoadData and LoadOnDemandData use the service field
 * without creating it, so LoadBadges or a removal must run first. OFFSET and NEW_OFFSET are shared
 * by every loading path to track the page being fetched and where the next one starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.Recognition;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class RecognitionsListViewModel : ViewModelBase, IObservableDataHandler<RecognitionPaginatedResult<RecognitionModel>>
    {
        #region Private Variables

        private readonly IActivityIndicator _activityIndicator;

        private readonly IToast _toastInterface;

        /// <summary>
        /// Created by LoadBadges, or lazily by RemoveRecognition; the loading methods call it
        /// directly and assume it already exists.
        /// </summary>
        private IRecognitionService _recognitionService;

        #endregion Private Variables

        #region Public Variables

        public int LIMIT = 5;
        /// <summary>
        /// Offset of the page most recently requested; HandleError compares it with zero to tell a
        /// failed first page from a failed extra page.
        /// </summary>
        public int OFFSET = 0;
        /// <summary>
        /// Offset where the next page starts, parsed from the server's Offset value; refresh and
        /// retry reset it to 0 so the list restarts at the top.
        /// </summary>
        public int NEW_OFFSET = 0;
        /// <summary>
        /// When true, LoadData empties the list before requesting, and a null result shows the
        /// filter's own empty message instead of the no-data state.
        /// </summary>
        public bool FilterChanged = false;

        #endregion Public Variables

        #region Privat Variables

        private int _animationDuration;

        private RefreshObject _refreshObj;

        private bool _hasRecognitionsData;

        private bool _isProfilePictureVisible;

        private string _filterText;

        private ObservableRangeCollection<RecognitionModel> _recognitions;

        /// <summary>
        /// Badge catalogue that SetBadgeDetails searches to fill missing badge names and images on
        /// recognitions.
        /// </summary>
        private RecognitionPaginatedResult<Badge> _badges;

        private bool _isRefreshing;

        private bool _hasNoRecognitionsOfType;

        private bool _isRecognitionAnimationVisible;

        private string _noRecognitionsOfType;

        private Dictionary<string, string> _arrowColorMap;

        #endregion Privat Variables

        #region Public Bindable Variables

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set { _refreshObj = value; OnPropertyChanged(nameof(RefreshObj)); }
        }

        public bool HasRecognitionsData
        {
            get => _hasRecognitionsData;
            set
            { _hasRecognitionsData = value;
                OnPropertyChanged(nameof(HasRecognitionsData));
            }
        }

        public bool IsProfilePictureVisible
        {
            get => _isProfilePictureVisible;
            set
            { _isProfilePictureVisible = value;
                OnPropertyChanged(nameof(IsProfilePictureVisible));
            }
        }
        public string FilterText
        {
            get => _filterText;
            set
            { _filterText = value;
                OnPropertyChanged(nameof(FilterText));
            }
        }

        public ObservableRangeCollection<RecognitionModel> Recognitions
        {
            get => _recognitions;
            set { _recognitions = value; OnPropertyChanged(nameof(Recognitions)); }
        }

        public RecognitionPaginatedResult<Badge> Badges
        {
            get => _badges;
            set { _badges = value; OnPropertyChanged(nameof(Badges)); }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set { _isRefreshing = value; OnPropertyChanged(nameof(IsRefreshing)); }
        }

        public bool HasNoRecognitionsOfType
        {
            get => _hasNoRecognitionsOfType;
            set
            { _hasNoRecognitionsOfType = value;
                OnPropertyChanged(nameof(HasNoRecognitionsOfType));
            }
        }

        public bool IsRecognitionAnimationVisible
        {
            get => _isRecognitionAnimationVisible;
            set
            { _isRecognitionAnimationVisible = value;
                OnPropertyChanged(nameof(IsRecognitionAnimationVisible));
            }
        }

        public string NoRecognitionsOfType
        {
            get => _noRecognitionsOfType;
            set
            {_noRecognitionsOfType = value;
                OnPropertyChanged(nameof(NoRecognitionsOfType));
            }
        }

        public Dictionary<string, string> ArrowColorMap
        {
            get => _arrowColorMap;
            set
            { _arrowColorMap = value;
                OnPropertyChanged(nameof(ArrowColorMap));
            }
        }

        #endregion Public Bindable Variable

        #region Commands

        public Command GiveRecognitionCommand { get; private set; }

        /// <summary>
        /// Each read builds a new Command. Running it shows the refresh spinner and reloads from
        /// offset 0 with FilterChanged cleared, so the current items stay visible while the request
        /// runs.
        /// </summary>
        public Command RefreshRecognitionsListCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsRefreshing = true;
                    FilterChanged = false;
                    NEW_OFFSET = 0;
                    LoadData();
                });
            }
        }

        /// <summary>
        /// Hides the list and reloads from offset 0, keeping the current FilterChanged value.
        /// </summary>
        public Command RetryCommand
        {
            get
            {
                return new Command(() =>
                {
                    HasRecognitionsData = false;
                    NEW_OFFSET = 0;
                    LoadData();
                });
            }
        }

        /// <summary>
        /// The parameter is cast directly, so anything other than a RecognitionModel throws
        /// InvalidCastException.
        /// </summary>
        public Command RemoveRecognitionCommand
        {
            get
            {
                return new Command(args =>
                {
                    RemoveRecognition((RecognitionModel)args);
                });
            }
        }
        #endregion Commands      

        #region Events

        public EventHandler GiveRecognitionTapped { get; set; }

        #endregion Events

        #region Constructor

        /// <summary>
        /// The initial page is shown as given, and recognitions must not be null because its
        /// Results are read straight away. HasRecognitionsData always starts true, and an empty
        /// page switches on the generic empty message.
        /// </summary>
        public RecognitionsListViewModel(RecognitionPaginatedResult<RecognitionModel> recognitions)
        {
            _animationDuration = 5;
            if (Device.RuntimePlatform == Device.Android)
            {
                _animationDuration = 6;
            }

            RefreshObj = new RefreshObject();

            // Raises GiveRecognitionTapped; the command parameter is ignored, and nothing happens
            // when no handler is set.
            GiveRecognitionCommand = new Command((param) =>
            {
                GiveRecognitionTapped?.Invoke(this, EventArgs.Empty);
            });

            Recognitions = new ObservableRangeCollection<RecognitionModel>(recognitions.Results);
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();

            FilterText = "Everybody";
            // The map's only key is the gray hex string with the two characters at index 1 and 2
            // removed, and its value is the blue hex string.
            Dictionary<string, string> arrowColorMap = new Dictionary<string, string>() {
                { AppConstants.ColorGray3.GetHexString().Remove(1, 2), AppConstants.ColorBlue2.GetHexString() }
            };
            ArrowColorMap = arrowColorMap;

            HasRecognitionsData = true;
            if (Recognitions.Count == 0)
            {
                HasNoRecognitionsOfType = true;
                NoRecognitionsOfType = ResourceHandler.GetPropertyValue("NoRecognitionsLoaded");
            }
        }

        #endregion

        #region Data Loading/Refreshing

        /// <summary>
        /// Starts the load chain; the service instance created here is reused by LoadData and
        /// LoadOnDemandData. The catches only see exceptions thrown while requesting and
        /// subscribing, since later failures arrive through BadgesLoader.OnError.
        /// </summary>
        public void LoadBadges()
        {
            _recognitionService = ServiceFactory.CreateRecognitionService();
            try
            {
                Logger.TrackEvent("Fetching badges");
                _recognitionService.GetBadges().Subscribe(new BadgesLoader(this));
            }
            #region Catches
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                HandleError(ex);
            }
            #endregion Catches
        }

        /// <summary>
        /// Called from BadgesLoader.OnNext. The work is marshalled to the main thread so bound
        /// properties change on the UI thread. A null result ends the chain here, so the list keeps
        /// whatever it already shows.
        /// </summary>
        public void Initialize(RecognitionPaginatedResult<Badge> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                if (data != null)
                {
                    // only load if Badges were loaded
                    Badges = data;
                    Util.Instance.RecognitionBadges = data.Results.ToList();
                    LoadData();
                }
            });
        }

        /// <summary>
        /// Requests the first page for the current filter, but only when both the general and the
        /// recognition session are valid; otherwise nothing happens. The result arrives later in
        /// Initialize(recognitions) through a RecognitionsLoader, so this method returns before any
        /// data is shown.
        /// </summary>
        public async void LoadData()
        {
            if (Util.Instance.HasValidSession(false) && await Util.Instance.HasValidRecognitionSession())
            {
                // Clears the error and retry state and shows the no-records text until Initialize
                // decides otherwise.
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;

                try
                {
                    Logger.TrackEvent("Fetching recognitions", new Dictionary<string, string>() { { "offset", OFFSET.ToString() } });

                    // start at beginning if filter changed and there are results
                    if (FilterChanged && Recognitions.Count > 0)
                    {
                        Recognitions.Clear();
                    }

                    // Records the offset being requested so that HandleError can tell whether this
                    // is the first page.
                    OFFSET = NEW_OFFSET;

                    // Each filter asks for 50 items from NEW_OFFSET. Me passes the profile id as
                    // the third argument and My Departments as the fourth, while any other filter
                    // text sends no request.
                    switch (FilterText)
                    {
                        case "Everybody":
                            _recognitionService.GetAllRecognitions(50, NEW_OFFSET, null, null).Subscribe(new RecognitionsLoader(this));
                            break;
                        case "Me":
                            _recognitionService.GetAllRecognitions(50, NEW_OFFSET, Util.Instance.RecognitionUserProfile.Id, null).Subscribe(new RecognitionsLoader(this));
                            break;
                        case "My Departments":
                            _recognitionService.GetAllRecognitions(50, NEW_OFFSET, null, Util.Instance.RecognitionUserProfile.Id).Subscribe(new RecognitionsLoader(this));
                            break;
                        default:
                            break;
                    }
                }
                catch (AppNetworkError ex)
                {
                    Logger.ReportException(ex);
                    IsRefreshing = false;
                    BrideLorMainApp.DisplayNetworkError();
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    HandleError(ex);
                }
            }
        }

        /// <summary>
        /// Fetches the next page for scrolling and appends it, on the main thread. Unlike LoadData,
        /// it awaits a task instead of subscribing an observer, skips the session checks, and
        /// clears the list only when offline.
        /// </summary>
        public void LoadOnDemandData()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // When offline, the list is emptied and the retry state with the connection
                    // message is shown in place of any request.
                    if (!BrideLorMainApp.IsNetworkReachable)
                    {
                        HasRecognitionsData = false;
                        RefreshObj.IsNoRecordsTextVisible = false;
                        RefreshObj.DataRefresh = true;
                        RefreshObj.ErrorText = ResourceHandler.GetPropertyValue("NoConnectionMessage");
                        Recognitions.Clear();
                        OFFSET = 0;
                        return;
                    }

                    Logger.TrackEvent("Fetching recognitions", new Dictionary<string, string>() { { "offset", OFFSET.ToString() } });
                    // Example: after a first page whose Offset was "50", NEW_OFFSET is 50, so this
                    // request asks for items from 50 onward and OFFSET becomes 50.
                    OFFSET = NEW_OFFSET;

                    RecognitionPaginatedResult<RecognitionModel> data = new RecognitionPaginatedResult<RecognitionModel>();
                    switch (FilterText)
                    {
                        case "Everybody":
                            data = await _recognitionService.GetAllRecognitionsTask(50, OFFSET, null, null);
                            break;
                        case "Me":
                            data = await _recognitionService.GetAllRecognitionsTask(50, OFFSET, Util.Instance.RecognitionUserProfile.Id, null);
                            break;
                        case "My Departments":
                            data = await _recognitionService.GetAllRecognitionsTask(50, OFFSET, null, Util.Instance.RecognitionUserProfile.Id);
                            break;
                    }

                    // A null result leaves the list and NEW_OFFSET unchanged, so a later call
                    // requests the same offset again.
                    if (data == null)
                    {
                        return;
                    }
                    data.Results.ToList().ForEach(e => SetBadgeDetails(e));
                    Recognitions.AddRange(data.Results);
                    // int.TryParse writes 0 on failure, so a missing or non-numeric Offset sends
                    // the next load back to the start.
                    int.TryParse(data.Offset, out NEW_OFFSET);
                }
                #region Catches
                catch (AppNetworkError ex)
                {
                    Logger.ReportException(ex);
                    BrideLorMainApp.DisplayNetworkError();
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    HandleError(ex);
                }
                #endregion Catches
            });
        }


        /// <summary>
        /// Called from RecognitionsLoader.OnNext; overload resolution picks this method over the
        /// badge overload by the result's type argument. A non-null result always replaces the list
        /// instead of appending to it.
        /// </summary>
        public void Initialize(RecognitionPaginatedResult<RecognitionModel> data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HasRecognitionsData = false;

                if (data != null)
                {
                    Recognitions.Clear();
                    // A non-empty page fills the list, with badge details filled in, and stores
                    // the next offset. An empty page leaves the list empty and shows the generic
                    // empty message.
                    if (data.Count > 0)
                    {
                        RefreshObj.IsNoRecordsTextVisible = false;
                        HasRecognitionsData = true;
                        data.Results.ToList().ForEach(e => SetBadgeDetails(e));
                        Recognitions.AddRange(data.Results);
                        int.TryParse(data.Offset, out NEW_OFFSET);
                        HasNoRecognitionsOfType = false;
                        IsRefreshing = false;
                    }
                    else
                    {
                        RefreshObj.IsNoRecordsTextVisible = false;
                        HasRecognitionsData = true;
                        // clear the recognitions and display the empty recognitions view for the user
                        HasNoRecognitionsOfType = true;
                        NoRecognitionsOfType = ResourceHandler.GetPropertyValue("NoRecognitionsLoaded");
                    }
                }
                else
                {
                    // With no result, a filter change shows the filter's own empty message;
                    // otherwise the no-data state is shown.
                    if (FilterChanged)
                    {
                        HasRecognitionsData = true;
                        HasNoRecognitionsOfType = true;
                        NoRecognitionsOfType = GetNoRecognitionsTypeMessage(FilterText);
                    }
                    else
                    {
                        RefreshObj.IsNoDataFound = true;
                    }
                }

                // Runs on every path, so the spinner stops and both shared Util flags are cleared
                // whatever the result.
                IsRefreshing = false;
                Util.Instance.RefreshRecognitionList = false;
                Util.Instance.ChangeRecognitionFilterToReceived = false;
            });
        }

        /// <summary>
        /// Maps the filter to its empty-list message; any filter other than My Departments or Me,
        /// Everybody included, gets the refresh error text.
        /// </summary>
        private string GetNoRecognitionsTypeMessage(string filterValue)
        {
            switch (filterValue)
            {
                case "My Departments":
                    return ResourceHandler.GetPropertyValue("NoRecognitionsGiven");
                case "Me":
                    return ResourceHandler.GetPropertyValue("NoRecognitionsReceived");
                default:
                    return ResourceHandler.GetPropertyValue("RecognitionsRefreshError");
            }
        }

        /// <summary>
        /// Receives observer errors and caught exceptions and marshals to the main thread. If
        /// OFFSET is 0, the first page failed, so the list is hidden and the retry state shown.
        /// Otherwise the loaded items stay, and only a toast reports that more records failed.
        /// </summary>
        public void HandleError(Exception exc)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Util.Instance.RefreshRecognitionList = false;
                IsRefreshing = false;

                if (OFFSET == 0)
                {
                    HasRecognitionsData = false;
                    RefreshObj.IsNoRecordsTextVisible = false;
                    RefreshObj.DataRefresh = true;
                }
                else
                {
                    AlertsHelper.ShowToast(ResourceHandler.GetControlValue("FailedAdditionalRecognitionRecords"), false,false);
                }
            });
        }

        /// <summary>
        /// Removes one recognition after the user confirms. The recognition session is checked only
        /// when the general session is valid, and if either is invalid the method does nothing.
        /// </summary>
        public async void RemoveRecognition(RecognitionModel recognition)
        {
            bool hasValidSession = Util.Instance.HasValidSession(false);
            if (hasValidSession)
            {
                hasValidSession = await Util.Instance.HasValidRecognitionSession();
            }

            if (hasValidSession)
            {
                // The callback receives the user's choice, and declining returns before any
                // request is made.
                AlertsHelper.DisplayQuestionWithDictionaryData("RemoveRecognition", "RecognitionRemovalConfirmationMessage", "btnCancelPTO", "lblCancel", async (bool remove) =>
                {
                    if (!remove)
                    {
                        return;
                    }
                    try
                    {
                        _activityIndicator?.ShowActivityIndicator();
                        // Created here if LoadBadges has not already created it.
                        if (_recognitionService == null)
                        {
                            _recognitionService = ServiceFactory.CreateRecognitionService();
                        }
                        HttpResponseMessage response = await _recognitionService.DeleteRecognition(recognition.Id);
                        // Hidden before the response is checked and again in each catch, so the
                        // indicator is hidden on the success, failure and exception paths alike.
                        _activityIndicator?.HideActivityIndicator();

                        if (response != null && response.IsSuccessStatusCode)
                        {
                            _toastInterface.ShowToast(ResourceHandler.GetControlValue("RecognitionRemovalToastMessage"), true, true);
                            // The getter returns a fresh command with no can-execute condition, so
                            // this always reloads the list from offset 0.
                            if (RefreshRecognitionsListCommand.CanExecute(null))
                            {
                                RefreshRecognitionsListCommand.Execute(null);
                            }

                            Logger.TrackEvent("User Removed Recognition");
                        }
                        else
                        {
                            // A null response and a non-success status both show the same removal
                            // error.
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "RecognitionRemovalError", "AlertOk", null);
                        }
                    }
                    #region Catches
                    catch (AppNetworkError ex)
                    {
                        Logger.ReportException(ex);
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
                    }
                    catch (Exception ex)
                    {
                        Logger.ReportException(ex);
                        _activityIndicator?.HideActivityIndicator();
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "RecognitionRemovalError", "AlertOk", null);
                    }
                    #endregion Catches
                });
            }
        }

        /// <summary>
        /// Sets the BadgeImageUrl and BadgeName properties of the recognition if
        /// the properties currently have no values.
        /// This will improve app performance since the plain recognition API
        /// response doesn't have the image url(s) and name(s).
        /// This also takes into account the fact that a badge can be deleted after
        /// already having been given already.
        /// </summary>
        private void SetBadgeDetails(RecognitionModel e)
        {
            if (string.IsNullOrEmpty(e.BadgeImageUrl) || string.IsNullOrWhiteSpace(e.BadgeName))
            {
                // When badges are not loaded or the badge id is not in the catalogue, the lookup
                // yields null and the recognition stays unchanged.
                var badge = _badges?.Results?.Where(q => q.Id == e.BadgeId).FirstOrDefault();
                if (badge != null)
                {
                    e.BadgeImageUrl = badge.BadgeImageUrl;
                    e.BadgeName = badge.Name;
                }
            }
        }

        #endregion Data Loading/Refreshing

        /// <summary>
        /// Observer passed to the recognitions request: each value goes to Initialize(recognitions)
        /// and an error goes to HandleError. A null view model is rejected at construction.
        /// </summary>
        private class RecognitionsLoader : IObserver<RecognitionPaginatedResult<RecognitionModel>>
        {
            private readonly RecognitionsListViewModel _recognitionsListViewModel;

            public RecognitionsLoader(RecognitionsListViewModel recognitionsListViewModel)
            {
                _recognitionsListViewModel = recognitionsListViewModel ?? throw new ArgumentNullException(nameof(recognitionsListViewModel));
            }

            public void OnNext(RecognitionPaginatedResult<RecognitionModel> value)
            {
                _recognitionsListViewModel.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _recognitionsListViewModel.HandleError(error);
            }

            public void OnCompleted()
            {
                //  we do not need to perform completion logic in this observer
            }
        }

        /// <summary>
        /// Same shape as RecognitionsLoader, but for the badges request; its values go to the badge
        /// overload of Initialize, which continues on to LoadData.
        /// </summary>
        private class BadgesLoader : IObserver<RecognitionPaginatedResult<Badge>>
        {
            private readonly RecognitionsListViewModel _recognitionsListViewModel;

            public BadgesLoader(RecognitionsListViewModel recognitionsListViewModel)
            {
                _recognitionsListViewModel = recognitionsListViewModel ?? throw new ArgumentNullException(nameof(recognitionsListViewModel));
            }

            public void OnNext(RecognitionPaginatedResult<Badge> value)
            {
                _recognitionsListViewModel.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _recognitionsListViewModel.HandleError(error);
            }

            public void OnCompleted()
            {
                // we do not need to perform completion logic in this observer
            }
        }
    }
}
