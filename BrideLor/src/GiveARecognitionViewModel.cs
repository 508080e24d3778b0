/*
 * Drives a screen where the user searches for a colleague, picks one badge and writes a message,
 * then posts all three as a recognition. Each change to the search box passes a session check
 * before reaching Search, which subscribes an EmployeesLoader to the service's observable. The
 * loader passes results to Initialize and errors to HandleError. The comment setter, the selection
 * setter and the badge command all call UpdateCharactersCountAndSubmitButton, the single rule for
 * the counter and the submit state. PostRecognition runs only when that rule has enabled the
 * button and no other post is in progress.
 */
using BrideLor.Models.Recognition;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BrideLor.Interfaces;

namespace BrideLor
{
    public class GiveARecognitionViewModel : ViewModelBase, IObservableDataHandler<RecognitionPaginatedResult<UserProfile>>
    {
        /// <summary>
        /// Used only to build counter text such as "12/300"; nothing here cuts or rejects a longer
        /// comment.
        /// </summary>
        private const int MaxNoteLength = 300;
        private const int TRIGGER_COUNT = 2;
        private readonly IActivityIndicator _activityIndicator;
        private IRecognitionService _recognitionService;
        /// <summary>
        /// Set by BadgeSelectedCommand and read by PostRecognition to build the badge path;
        /// _isBadgeSelected records that this has happened at least once.
        /// </summary>
        private Badge selectedBadge;

        private bool _isBadgeSelected;
        private bool _isSearchResultsVisible;
        private bool _isSearching;
        private bool _hasSearchResults;
        private bool _isSearchResultSelected;

        private int _employeeId;
        private string _comment;
        private string _commentCharactersUsed;
        private bool _isSubmitButtonEnabled;
        private bool _hasBadgesData;

        private ObservableCollection<UserProfile> _searchResults = new ObservableCollection<UserProfile>();
        private string _searchText = string.Empty;
        private List<Badge> _badges;
        private RefreshObject _refreshObj;
        private UserProfile _selectedSearchResult;
        /// <summary>
        /// Blocks a second tap from starting another post while PostRecognition is still awaiting
        /// the session check or the service call.
        /// </summary>
        private bool _isPosting;

        /// <summary>
        /// Raised with the string "Create Recognition" as sender and EventArgs.Empty, and only
        /// after a status code of exactly 200.
        /// </summary>
        public EventHandler RecognitionCreated { get; set; }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                // Recomputes the counter and submit state before notifying, so bindings never see
                // a new Comment with a stale IsSubmitButtonEnabled.
                UpdateCharactersCountAndSubmitButton();
                OnPropertyChanged(nameof(Comment));
            }
        }

        public string CommentCharactersUsed
        {
            get
            {
                return _commentCharactersUsed;
            }
            set
            {
                _commentCharactersUsed = value;
                OnPropertyChanged(nameof(CommentCharactersUsed));
            }
        }

        public bool IsSubmitButtonEnabled
        {
            get
            {
                return _isSubmitButtonEnabled;
            }
            set
            {
                _isSubmitButtonEnabled = value;
                OnPropertyChanged(nameof(IsSubmitButtonEnabled));
            }
        }

        public bool HasBadgesData
        {
            get
            {
                return _hasBadgesData;
            }
            set
            {
                _hasBadgesData = value;
                OnPropertyChanged(nameof(HasBadgesData));
            }
        }

        public List<Badge> Badges
        {
            get
            {
                return _badges;
            }
            set
            {
                _badges = value;
                OnPropertyChanged(nameof(Badges));
            }
        }

        public RefreshObject RefreshObj
        {
            get
            {
                return _refreshObj;
            }
            set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public ObservableCollection<UserProfile> SearchResults
        {
            get
            {
                return _searchResults;
            }

            set
            {
                _searchResults = value;
                OnPropertyChanged(nameof(SearchResults));
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public bool IsSearchResultsVisible
        {
            get
            {
                return _isSearchResultsVisible;
            }

            set
            {
                _isSearchResultsVisible = value;
                OnPropertyChanged(nameof(IsSearchResultsVisible));
            }
        }

        public bool IsSearching
        {
            get
            {
                return _isSearching;
            }

            set
            {
                _isSearching = value;
                OnPropertyChanged(nameof(IsSearching));
            }
        }

        public bool HasSearchResults
        {
            get
            {
                return _hasSearchResults;
            }

            set
            {
                _hasSearchResults = value;
                OnPropertyChanged(nameof(HasSearchResults));
            }
        }

        public bool IsSearchResultSelected
        {
            get
            {
                return _isSearchResultSelected;
            }

            set
            {
                _isSearchResultSelected = value;
                OnPropertyChanged(nameof(IsSearchResultSelected));
            }
        }

        public UserProfile SelectedSearchResult
        {
            get
            {
                return _selectedSearchResult;
            }

            set
            {
                _selectedSearchResult = value;
                // Choosing or clearing a recipient changes whether submission is allowed, so the
                // shared rule is rerun here.
                UpdateCharactersCountAndSubmitButton();
                OnPropertyChanged(nameof(SelectedSearchResult));
            }
        }

        public string NoSearchResultsText { get; set; }

        public ICommand SearchTextChangedCommand { get; private set; }

        public ICommand ClearSearchCommand
        {
            get
            {
                // A new Command is built on every get. It only resets SearchText and does not
                // touch SearchResults or the visibility flags.
                return new Command(() =>
                {
                    SearchText = string.Empty;
                });
            }
        }

        public ICommand BadgeSelectedCommand
        {
            get
            {
                return new Command(param =>
                {
                    // The command parameter must be a Badge, because the cast and the later
                    // IsSelected write depend on it.
                    selectedBadge = (Badge)param;
                    // Every badge is cleared before the chosen one is marked, so at most one shows
                    // as selected. _isBadgeSelected stays true from the first pick onward.
                    Badges.ForEach(x => { x.IsSelected = false; });
                    selectedBadge.IsSelected = true;
                    _isBadgeSelected = true;
                    UpdateCharactersCountAndSubmitButton();
                });
            }
        }

        public ICommand GiveRecognitionCommand { get; private set; }

        public GiveARecognitionViewModel(int employeeId)
        {
            // RefreshObj must exist before GetBadges runs below, because GetBadges writes its
            // flags.
            RefreshObj = new RefreshObject();
            _employeeId = employeeId;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            NoSearchResultsText = ResourceHandler.GetControlValue("NoSearchResults");
            SearchTextChangedCommand = new Command<TextChangedEventArgs>(args =>
            {
                SearchTextChanging(args);
            });

            // Seeds the counter for an empty comment, for example "0/300", before any typing calls
            // the shared update rule.
            CommentCharactersUsed = $"0/{MaxNoteLength}";

            GetBadges();


            GiveRecognitionCommand = new Command(async () =>
            {
                await PostRecognition();
            });
        }

        private async Task PostRecognition()
        {
            // Repeated taps and calls made while the button is disabled return at once, so
            // selectedBadge and SelectedSearchResult are known to be set past this point.
            if (!IsSubmitButtonEnabled || _isPosting)
            {
                return;
            }
            _isPosting = true;

            // The synchronous general session check runs first, and the recognition session is
            // awaited only if that passes.
            var hasValidSession = Util.Instance.HasValidSession(false);
            if (hasValidSession)
            {
                hasValidSession = await Util.Instance.HasValidRecognitionSession();
            }

            // The flag stays raised only when both sessions are valid. Otherwise it drops back to
            // false and the method ends without posting or showing an alert.
            _isPosting = hasValidSession;
            if (hasValidSession)
            {
                try
                {
                    // Showing and hiding the indicator are both sent to the main thread, which
                    // pairs the call here with the one in finally.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator.ShowActivityIndicator();
                    });

                    // Badge and recipient are sent as API resource paths built from ids; a badge
                    // with Id 7 becomes "/api/v/2.0/recognitionbadges/7/". The message is trimmed,
                    // the same way the counter measures it.
                    var postRecognitionModel = new PostRecognitionModel
                    {
                        Badge = $"/api/v/2.0/recognitionbadges/{selectedBadge.Id}/",
                        Recipient = $"/api/v/2.0/userprofiles/{SelectedSearchResult.Id}/",
                        Message = Comment.Trim(),
                    };

                    // The service is created here only if Search has not already created one.
                    if (_recognitionService == null)
                    {
                        _recognitionService = ServiceFactory.CreateRecognitionService();
                    }

                    var result = await _recognitionService.CreateRecognition(postRecognitionModel);
                    // Success is only the exact code 200. Any other code, 201 included, shows the
                    // not-posted alert.
                    if ((int)result.StatusCode == 200)
                    {
                        RecognitionCreated?.Invoke("Create Recognition", EventArgs.Empty);
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "RecognitionNotPosted", "AlertOk", null);
                    }
                }
                catch (AppNetworkError e)
                {
                    Logger.ReportException(e);
                    AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk", null);
                }
                catch (Exception e)
                {
                    Logger.ReportException(e);
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "RecognitionNotPosted", "AlertOk", null);
                }
                finally
                {
                    // Runs on success and on every caught failure: the indicator is hidden, the
                    // guard is released and the send event is tracked whatever the result.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator.HideActivityIndicator();
                    });
                    _isPosting = false;

                    Logger.TrackEvent("User sent a Recognition");
                }
            }
        }

        /// <summary>
        /// A null badge list sets only IsNoDataFound. An empty list also shows the no-records text.
        /// Otherwise only active badges with no department restriction are kept.
        /// </summary>
        private void GetBadges()
        {
            RefreshObj.IsNoRecordsTextVisible = false;

            if (Util.Instance.RecognitionBadges == null)
            {
                RefreshObj.IsNoDataFound = true;
                return;
            }

            if (!Util.Instance.RecognitionBadges.Any())
            {
                RefreshObj.IsNoRecordsTextVisible = true;
                RefreshObj.IsNoDataFound = true;
                return;
            }

            // HasBadgesData is still set to true below even when this filter leaves no badges.
            Badges = Util.Instance.RecognitionBadges.Where(x => x.Active && (x.Departments is null || x.Departments.Count == 0)).ToList();
            // Flags are reset so no badge starts out selected when the screen opens.
            Badges.ForEach(x => { x.IsSelected = false; });

            HasBadgesData = true;
        }

        /// <summary>
        /// The same two-step session check as PostRecognition. If it fails, the keystroke is
        /// dropped without any change to the results.
        /// </summary>
        private async void SearchTextChanging(object args)
        {
            var hasValidSession = Util.Instance.HasValidSession(false);
            if (hasValidSession)
            {
                hasValidSession = await Util.Instance.HasValidRecognitionSession();
            }

            if (hasValidSession)
            {
                TextChangedEventArgs eventArgs = args as TextChangedEventArgs;

                if (eventArgs != null)
                {
                    // The text is trimmed before its length is checked. "a " becomes "a", which is
                    // shorter than 2, so the list is hidden and replaced with an empty collection.
                    string searchText = eventArgs.NewTextValue?.Trim();
                    if (string.IsNullOrEmpty(searchText) || searchText?.Length < 2)
                    {
                        IsSearchResultsVisible = false;
                        SearchResults = new ObservableCollection<UserProfile>(new List<UserProfile>());
                        HasSearchResults = false;
                        return;
                    }

                    if (searchText.Length >= 2)
                    {
                        Search(searchText?.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// IsSearching stays true until Initialize or HandleError resets it. A new service instance
        /// is created on every search and is also the one PostRecognition reuses.
        /// </summary>
        private void Search(string searchText)
        {
            try
            {
                IsSearching = true;
                // get results from API
                _recognitionService = ServiceFactory.CreateRecognitionService();
                // Results arrive later through EmployeesLoader, so the catches below only see
                // exceptions thrown while creating the service or subscribing.
                _recognitionService.GetEmployees(searchText, _employeeId).Subscribe(new EmployeesLoader(this));
                Logger.TrackEvent("Performed Recognition Employee Search:", new Dictionary<string, string>
                    {
                        { "searchText", searchText },
                    });
            }
            catch (AppNetworkError e)
            {
                Logger.ReportException(e);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                // The failing search text is logged before the exception is reported.
                Logger.TrackEvent("Failure: Recognition Employee search API failed", new Dictionary<string, string> { { "Recognition Employee Search Error", searchText } });
                Logger.ReportException(e);
            }
        }

        /// <summary>
        /// Reached from a failed search and from exceptions in Initialize. It ends the searching
        /// state and reloads Badges from Util.Instance.RecognitionBadges, filtered as in GetBadges.
        /// DataRefresh is set only when the result is null or empty.
        /// </summary>
        public void HandleError(Exception exc)
        {
            RefreshObj.IsNoRecordsTextVisible = false;
            IsSearching = false;
            // The exception is not inspected, so every error is handled the same way.
            // SearchResults and IsSearchResultsVisible keep their previous values.
            Badges = Util.Instance.RecognitionBadges?.Where(x => x.Active && (x.Departments is null || x.Departments.Count == 0)).ToList();

            if (Badges != null && Badges.Count > 0)
            {
                HasBadgesData = true;
                return;
            }

            HasBadgesData = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// The counter uses the trimmed length: "  Thanks! " shows "7/300". A comment of only
        /// whitespace counts as 0 and keeps submission disabled.
        /// </summary>
        private void UpdateCharactersCountAndSubmitButton()
        {
            if (!string.IsNullOrWhiteSpace(Comment))
            {
                CommentCharactersUsed = $"{Comment.Trim().Length}/{MaxNoteLength}";
            }
            else
            {
                CommentCharactersUsed = $"0/{MaxNoteLength}";
            }

            // Submission needs a non-blank comment, a selected profile and a picked badge. Length
            // above MaxNoteLength does not disable it.
            if (!string.IsNullOrWhiteSpace(Comment) && SelectedSearchResult != null && _isBadgeSelected)
            {
                IsSubmitButtonEnabled = true;
            }
            else
            {
                IsSubmitButtonEnabled = false;
            }
        }

        public void Initialize(RecognitionPaginatedResult<UserProfile> data)
        {
            try
            {
                IsSearching = false;

                // With no matches, a placeholder profile whose first name is NoSearchResultsText
                // is shown as the only row. HasSearchResults stays false so it reads as a message
                // rather than a pick.
                if (data.Count == 0)
                {
                    IsSearchResultsVisible = true;
                    var user = new User()
                    {
                        FirstName = NoSearchResultsText,
                        LastName = string.Empty
                    };
                    var tempUserProfile = new UserProfile() { User = user };
                    SearchResults = new ObservableCollection<UserProfile>(new List<UserProfile>() { tempUserProfile });
                    HasSearchResults = false;
                    return;
                }

                IsSearchResultsVisible = true;
                // The signed-in employee is removed from the list. If that was the only match, the
                // list is empty while HasSearchResults is still true.
                SearchResults = new ObservableCollection<UserProfile>(data.Results.Where(x => x.Id != _employeeId));
                HasSearchResults = true;
            }
            catch (Exception exc)
            {
                HandleError(exc);
            }
        }
    }

    /// <summary>
    /// Connects the service's observable to the view model. Each emitted page replaces the current
    /// results through Initialize, and OnCompleted changes nothing.
    /// </summary>
    public class EmployeesLoader : IObserver<RecognitionPaginatedResult<UserProfile>>
    {
        private readonly GiveARecognitionViewModel _viewModel;

        /// <summary>
        /// Creates a new employees loader instance.
        /// </summary>
        /// <param name="viewModel">View model that wants the results.</param>
        public EmployeesLoader(GiveARecognitionViewModel viewModel)
        {
            // Rejecting null here means OnNext and OnError can call the view model without a
            // check.
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        public void OnNext(RecognitionPaginatedResult<UserProfile> value)
        {
            _viewModel.Initialize(value);
        }

        public void OnError(Exception error)
        {
            _viewModel.HandleError(error);
        }

        public void OnCompleted()
        {
        }
    }
}
