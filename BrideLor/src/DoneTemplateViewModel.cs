/*
 * Builds the display state for one home-screen tile from a feature value and a TileDataModel, and
 * exposes that state to Xamarin.Forms bindings. The constructor reads the app-install flags from
 * Util.Instance and then runs LoadData, whose switch fills in the title, icon name, tile-type
 * flags and formatted text for the chosen feature. Most of that work writes backing fields
 * directly. The computed getters (Data, IsDataTile, IsNavigationIconVisible, HasServerTimeError
 * and others) combine those flags when the view reads them. LoadPunchClock and HandleError update
 * the server-time properties after construction. Shared state lives in Util.Instance (context,
 * permissions, last punch) and Settings.LastRecognitionsAccess.
 */
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using BrideLor.Models;
using BrideLor.Models.ManagerDashboard;
using BrideLor.ViewModels;
using BrideLor.ViewModels.Time;
using BrideLor.Models.CompanyNews;
using BrideLor.Models.Recognition;
using Xamarin.Forms;
using BrideLor.Models.TimeOff;

namespace BrideLor
{
    public class DoneTemplateViewModel : ViewModelBase
    {
        /// <summary>
        /// LoadData assigns most of these fields directly rather than through the setters, so no
        /// PropertyChanged is raised while the tile is being built; the view reads the initial
        /// values when it binds.
        /// </summary>
        string _title;
        bool _isViewAllPeopleTile;
        string _imageName;
        string _nextPayDate;
        string _pendingTimeOffRequests;
        private PayPeriodReviewModel _payPeriodReview;
        string _nextShift;
        string _nextShiftTime;
        string _hoursLoggedData;
        List<PunchViewModel> _recentPunches;
        string _lastPunch;
        string _imagePunchStatus;
        bool _hasPunches;
        private List<TimeOffAccrualDetails> _timeoffBalances;
        bool _isTimeCardTile;
        bool _hasTimeSheet;
        bool _isTimeOff;
        bool _hasPunch;
        bool _isPay;
        bool _isCalendar;
        bool _isLearning;
        bool _isXimble;
        bool _isDirectoryAvailable;
        /// <summary>
        /// Holds the feature passed to the constructor, the same value LoadData switches on.
        /// </summary>
        AppConstants.AppFeature _feature;
        bool _isLMSAppInstalled;
        bool _isXimbleAppInstalled;
        /// <summary>
        /// Computed once in LoadData from _isLearning and _isLMSAppInstalled; setting
        /// IsLearningTile or IsLMSAppInstalled afterwards does not recompute it.
        /// </summary>
        bool _isLearningTileAndNoLMSAppInstalled;
        ServerTimeModel _serverTimeData;
        string _serverTime;
        /// <summary>
        /// Read only through HasServerTimeError, which also requires _isTimeCardTile.
        /// </summary>
        bool _isServerTimeError;
        HomeTileViewModel _homeTileViewModel;
        bool _isManageTimeOff;
        bool _isManageTimeCardApprovals;
        /// <summary>
        /// Combined with _isManageTimeCardApprovals in IsMissedPunchRequestsVisible, so on its own
        /// it shows nothing.
        /// </summary>
        bool _isMissedPunchRequestsVisible;
        bool _isManageEmployees;

        bool _isBswift;

        private string _nextShiftText;

        private string _payTileSubTitle;
        private string _payActivSubText;

        bool _isDisplayCountsTile;

        bool _isAts;
        private bool _isActiveJobsWithinRange;
        private string _activeJobs;
        private string _newApplicants;
        private string _offerStage;

        /// <summary>
        /// Icon name for the most recent punch, taken from the first entry of RecentPunches, which
        /// is treated as the latest.
        /// </summary>
        public string ImagePunchStatus
        {
            // Recomputed on every read: status "In" gives "Punch_in", "Out" gives "Punch_Out", and
            // any other status (for example "Auto") gives "Punch_Pending". The match is exact and
            // case-sensitive.
            get
            {

                if (_recentPunches != null && _recentPunches.Any())
                {
                    switch (_recentPunches.First().PunchModel.Status)
                    {
                        case "In":
                            _imagePunchStatus = "Punch_in";
                            break;
                        case "Out":
                            _imagePunchStatus = "Punch_Out";
                            break;
                        default:
                            _imagePunchStatus = "Punch_Pending";
                            break;
                    }
                }
                else
                {
                    // A null or empty punch list also shows the pending icon.
                    _imagePunchStatus = "Punch_Pending";
                }
                return _imagePunchStatus;
            }
            // Because the getter rederives the name from RecentPunches, an assigned value is
            // replaced on the next read; the notification mainly prompts bindings to read again.
            set
            {
                _imagePunchStatus = value;
                OnPropertyChanged("ImagePunchStatus");
            }
        }
        public string LastPunch
        {
            get
            {
                return _lastPunch;
            }
            set
            {
                _lastPunch = value;
                OnPropertyChanged("LastPunch");
            }
        }
        public bool HasPunches
        {
            get
            {
                return _hasPunches;
            }
            set
            {
                _hasPunches = value;
                OnPropertyChanged("HasPunches");
            }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }
        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
                OnPropertyChanged("ImageName");
            }
        }
        public string PayTileSubTitle
        {
            get
            {
                return _payTileSubTitle;
            }
            set
            {
                _payTileSubTitle = value;
                OnPropertyChanged("PayTileSubTitle");
            }
        }
        public string PayActivSubText
        {
            get
            {
                return _payActivSubText;
            }
            set
            {
                _payActivSubText = value;
                OnPropertyChanged("PayActivSubText");
            }
        }
        public string NextPayDate
        {
            get
            {
                return _nextPayDate;
            }
            set
            {
                _nextPayDate = value;
                OnPropertyChanged("NextPayDate");
            }
        }
        public string NextShiftText
        {
            get
            {
                return _nextShiftText;
            }
            set
            {
                _nextShiftText = value;
                OnPropertyChanged("NextShiftText");
            }
        }
        public string NextShift
        {
            get
            {
                return _nextShift;
            }
            set
            {
                _nextShift = value;
                OnPropertyChanged("NextShift");
            }
        }
        public string NextShiftTime
        {
            get
            {
                return _nextShiftTime;
            }
            set
            {
                _nextShiftTime = value;
                OnPropertyChanged("NextShiftTime");
            }
        }

        /// <summary>
        /// Single text value for data tiles, checked in a fixed order: pay date, then pending
        /// time-off requests, then next shift. If more than one flag were set, the earlier one
        /// wins. For a tile with none of the three flags it returns null.
        /// </summary>
        public string Data
        {
            get
            {
                // On a Pay tile this returns the raw NextPayDate string copied from the
                // TileDataModel.
                if (_isPay)
                    return _nextPayDate;
                if (_isManageTimeOff)
                    return _pendingTimeOffRequests;
                if (_isCalendar)
                    return _nextShift;
                return default(string);
            }
        }

        /// <summary>
        /// For a TimeCard tile this can be the same list object as TileDataModel.Punches (see
        /// LoadData).
        /// </summary>
        public List<PunchViewModel> RecentPunches
        {
            get
            {
                return _recentPunches;
            }
            set
            {
                _recentPunches = value;
                OnPropertyChanged("RecentPunches");
            }
        }

        public string ServerTime
        {
            get
            {
                return _serverTime;
            }
            set
            {
                _serverTime = value;
                OnPropertyChanged("ServerTime");
            }
        }

        public ServerTimeModel ServerTimeData
        {
            get
            {
                return _serverTimeData;
            }
            set
            {
                _serverTimeData = value;
                OnPropertyChanged("ServerTimeData");
            }
        }

        public List<TimeOffAccrualDetails> TimeOffBalances
        {
            get
            {
                return _timeoffBalances;
            }
            set
            {
                _timeoffBalances = value;
                OnPropertyChanged("TimeOffBalances");
            }
        }

        public bool IsTimeCardTile
        {
            get
            {
                return _isTimeCardTile;
            }
            set
            {
                _isTimeCardTile = value;
                OnPropertyChanged("IsTimeCardTile");
            }
        }

        public bool HasTimeSheet
        {
            get
            {
                return _hasTimeSheet;
            }
            set
            {
                _hasTimeSheet = value;
                OnPropertyChanged("HasTimeSheet");
            }
        }

        public string HoursLoggedData
        {
            get
            {
                return _hoursLoggedData;
            }
            set
            {
                _hoursLoggedData = value;
                OnPropertyChanged("HoursLoggedData");
            }
        }

        public bool IsTimeOffTile
        {
            get
            {
                return _isTimeOff;
            }
            set
            {
                _isTimeOff = value;
                OnPropertyChanged("IsTimeOffTile");
            }
        }

        public bool HasPunch
        {
            get
            {
                return _hasPunch;
            }
            set
            {
                _hasPunch = value;
                OnPropertyChanged("HasPunch");
            }
        }

        public bool IsPayTile
        {
            get
            {
                return _isPay;
            }
            set
            {
                _isPay = value;
                OnPropertyChanged("IsPayTile");
            }
        }

        public bool IsCalendarTile
        {
            get
            {
                return _isCalendar;
            }
            set
            {
                _isCalendar = value;
                OnPropertyChanged("IsCalendarTile");
            }
        }

        /// <summary>
        /// Covers exactly the three flags that Data checks, so a data tile always has a matching
        /// branch in Data. It has no setter and raises no notification when IsPayTile or
        /// IsCalendarTile changes.
        /// </summary>
        public bool IsDataTile
        {
            get
            {
                return this._isCalendar || this._isPay || this._isManageTimeOff;
            }
        }

        /// <summary>
        /// Read-only. Only LoadData's ManageTimeCardApprovals case sets the flag.
        /// </summary>
        public bool IsManageTimeCardApprovals
        {
            get
            {
                return _isManageTimeCardApprovals;
            }
        }

        /// <summary>
        /// True only on a time-card approvals tile whose missed-punch text was not the empty
        /// string.
        /// </summary>
        public bool IsMissedPunchRequestsVisible
        {
            get
            {
                return _isManageTimeCardApprovals && _isMissedPunchRequestsVisible;
            }
        }

        public bool IsManageEmployees
        {
            get
            {
                return _isManageEmployees;
            }
            set
            {
                _isManageEmployees = value;
                OnPropertyChanged("IsManageEmployees");
            }
        }

        /// <summary>
        /// Plain auto-property without change notification. LoadData sets it to true first and then
        /// lets individual feature cases override it.
        /// </summary>
        public bool HasBottomPadding { get; set; }


        /// <summary>
        /// Groups the manager sub-tiles: time-off management, time-card approvals and
        /// view-all-people.
        /// </summary>
        public bool IsManageEmployeeSubTile
        {
            get
            {
                return _isManageTimeOff || _isManageTimeCardApprovals || _isViewAllPeopleTile;
            }
        }

        public bool IsLearningTile
        {
            get
            {
                return _isLearning;
            }
            set
            {
                _isLearning = value;
                OnPropertyChanged("IsLearningTile");
            }
        }

        public bool IsXimbleTile
        {
            get
            {
                return _isXimble;
            }
            set
            {
                _isXimble = value;
                OnPropertyChanged("IsXimbleTile");
            }
        }

        public bool IsLMSAppInstalled
        {
            get
            {
                return _isLMSAppInstalled;
            }
            set
            {
                _isLMSAppInstalled = value;
                OnPropertyChanged("IsLMSAppInstalled");
            }
        }

        public bool IsXimbleAppInstalled
        {
            get
            {
                return _isXimbleAppInstalled;
            }
            set
            {
                _isXimbleAppInstalled = value;
                OnPropertyChanged("IsXimbleAppInstalled");
            }
        }

        public bool IsDirectoryTile
        {
            get
            {
                return _isDirectoryAvailable;
            }
            set
            {
                _isDirectoryAvailable = value;
                OnPropertyChanged("IsDirectoryTile");
            }
        }

        public bool IsLearningTileAndNoLMSAppInstalled
        {
            get
            {
                return _isLearningTileAndNoLMSAppInstalled;
            }
            set
            {
                _isLearningTileAndNoLMSAppInstalled = value;
                OnPropertyChanged("IsLearningTileAndNoLMSAppInstalled");
            }
        }

        public bool IsBswiftTile
        {
            get
            {
                return _isBswift;
            }
            set
            {
                _isBswift = value;
                OnPropertyChanged("IsBswiftTile");
            }
        }

        public bool IsDisplayCountsTile
        {
            get
            {
                return _isDisplayCountsTile;
            }
            set
            {
                _isDisplayCountsTile = value;
                OnPropertyChanged("IsDisplayCountsTile");
            }
        }

        public bool IsATS
        {
            get
            {
                return _isAts;
            }
            set
            {
                _isAts = value;
                OnPropertyChanged("IsATS");
            }
        }

        public bool IsActiveJobsWithinRange
        {
            get
            {
                return _isActiveJobsWithinRange;
            }
            set
            {
                _isActiveJobsWithinRange = value;
                OnPropertyChanged("IsActiveJobsWithinRange");
            }
        }

        /// <summary>
        /// For the Ximble tile the icon depends on the Ximble app being installed. Otherwise every
        /// tile shows it except ATS. Example: an ATS tile gives false, a TimeCard tile gives true,
        /// and a Ximble tile without the app gives false.
        /// </summary>
        public bool IsNavigationIconVisible
        {
            get
            {
                if (_isXimble)
                {
                    return _isXimbleAppInstalled;
                }

                return !_isAts;
            }
        }

        /// <summary>
        /// The error flag only surfaces on time-card tiles. Setting it true on, say, a Pay tile
        /// still makes the getter return false.
        /// </summary>
        public bool HasServerTimeError
        {
            get
            {
                return _isTimeCardTile && _isServerTimeError;
            }
            // Stores the raw flag, so the getter result changes if _isTimeCardTile is later true.
            set
            {
                _isServerTimeError = value;
                OnPropertyChanged("HasServerTimeError");
            }
        }

        public PayPeriodReviewModel PayPeriodReview
        {
            get
            {
                return _payPeriodReview;
            }
            set
            {
                _payPeriodReview = value;
                OnPropertyChanged("PayPeriodReview");
            }
        }

        public HomeTileViewModel HomeTileVM
        {
            get
            {
                return _homeTileViewModel;
            }
            set
            {
                _homeTileViewModel = value;
                OnPropertyChanged("HomeTileVM");
            }
        }

        /// <summary>
        /// These display strings are plain auto-properties with no notification. LoadData fills
        /// them for the approvals, documents and news tiles.
        /// </summary>
        public string ExceptionsDisplay { get; set; }
        public string CriticalExceptionsDisplay { get; set; }
        public string ApprovalsNeededDisplay { get; set; }
        public string MissedPunchRequestsDisplay { get; set; }
        public string CountsDisplay { get; set; }
        public string ActiveJobs
        {
            get
            {
                return _activeJobs;
            }
            set
            {
                _activeJobs = value;
                OnPropertyChanged("ActiveJobs");
            }
        }
        public string NewApplicants
        {
            get
            {
                return _newApplicants;
            }
            set
            {
                _newApplicants = value;
                OnPropertyChanged("NewApplicants");
            }
        }
        public string OfferStage
        {
            get
            {
                return _offerStage;
            }
            set
            {
                _offerStage = value;
                OnPropertyChanged("OfferStage");
            }
        }
        public bool IsViewAllPeopleTile
        {
            get
            {
                return _isViewAllPeopleTile;
            }
            set
            {
                _isViewAllPeopleTile = value;
                OnPropertyChanged("IsViewAllPeopleTile");
            }
        }

        bool _isRecognitionsTile;
        string _newRecognitions;

        public bool IsRecognitionsTile
        {
            get
            {
                return _isRecognitionsTile;
            }
            set
            {
                _isRecognitionsTile = value;
                OnPropertyChanged("IsRecognitionsTile");
            }
        }

        public string NewRecognitions
        {
            get
            {
                return _newRecognitions;
            }
            set
            {
                _newRecognitions = value;
                OnPropertyChanged("NewRecognitions");
            }
        }

        /// <summary>
        /// Set only by the PayActiv case. It has no change notification.
        /// </summary>
        public bool IsPayActivTile { get; set; }

        /// <summary>
        /// The install flags are copied before LoadData runs, because the CompanyLearning case
        /// reads _isLMSAppInstalled to decide IsLearningTileAndNoLMSAppInstalled.
        /// </summary>
        public DoneTemplateViewModel(AppConstants.AppFeature feature, TileDataModel data, HomeTileViewModel homeTileViewModel)
        {
            _feature = feature;
            _homeTileViewModel = homeTileViewModel;
            _isLMSAppInstalled = Util.Instance.IsLMSAppInstalled;
            _isXimbleAppInstalled = Util.Instance.IsXimbleAppInstalled;
            LoadData(feature, data);
        }

        /// <summary>
        /// Each case sets only the fields its tile shows; everything else keeps its default (false
        /// or null). Titles are looked up through ResourceHandler by key.
        /// </summary>
        private void LoadData(AppConstants.AppFeature feature, TileDataModel data)
        {
            // Default padding, overridden by the Pay, ManageTimeOff, ManageTimeCardApprovals and
            // ManageEmployees cases from app context or permissions.
            HasBottomPadding = true;
            switch (feature)
            {
                case AppConstants.AppFeature.TimeCard:
                    // The same feature shows as a time card or a punch clock title depending on
                    // AppContext.HasTimeCard.
                    _title = Util.Instance.AppContext.HasTimeCard ? ResourceHandler.GetPropertyValue("lblTimeCard") : ResourceHandler.GetPropertyValue("lblPunchclock");
                    _imageName = "Icon_LineClock";
                    _isTimeCardTile = true;
                    _hasPunch = Util.Instance.AppContext.HasPunch;
                    // This stores the reference to the caller's list, not a copy.
                    _recentPunches = data.Punches;
                    // Without punch permission, _hasPunches stays false and _lastPunch stays null,
                    // so no last-punch text is shown.
                    if (_hasPunch)
                    {
                        // An "Auto" last punch held in Util.Instance takes precedence over
                        // data.Punches. It is shown as pending and becomes the only entry in
                        // RecentPunches.
                        if (Util.Instance.LastPunch != null && Util.Instance.LastPunch.Status == "Auto")
                        {
                            // Records which punch the home tile is displaying, so other code
                            // reading LastPunchOnHome sees the same one.
                            Util.Instance.LastPunchOnHome = Util.Instance.LastPunch;
                            PunchViewModel punchViewModel = new PunchViewModel(Util.Instance.LastPunch);
                            _hasPunches = true;
                            // The text is the localized "Pending" word alone, or that word, a
                            // comma, and the punch date with leading whitespace trimmed. No time
                            // is appended here, unlike the non-auto branch.
                            if (string.IsNullOrWhiteSpace(punchViewModel.PunchDate))
                            {
                                _lastPunch = ResourceHandler.GetPropertyValue("Pending");
                            }
                            else
                            {
                                _lastPunch = ResourceHandler.GetPropertyValue("Pending") + ", " + punchViewModel.PunchDate.TrimStart();
                            }
                            // When data.Punches is set, _recentPunches is the same list object, so
                            // Clear and Add change the caller's list too.
                            if (_recentPunches == null)
                            {
                                _recentPunches = new List<PunchViewModel>();
                            }
                            // Clear followed by Add leaves exactly one item, so the first-entry
                            // logic in ImagePunchStatus sees this punch.
                            _recentPunches.Clear();
                            _recentPunches.Add(punchViewModel);
                        }
                        else
                        {
                            // The first entry of data.Punches is treated as the latest punch.
                            if (data.Punches != null && data.Punches.Any())
                            {
                                _hasPunches = true;
                                var lastPunch = data.Punches.First();
                                // Stores the underlying model, not the view model, as the punch
                                // shown on home.
                                Util.Instance.LastPunchOnHome = lastPunch.PunchModel;
                                if (string.IsNullOrWhiteSpace(lastPunch.PunchDate))
                                {
                                    // The punch status string is used as the resource key. For
                                    // example, status "Out" looks up the resource named "Out".
                                    _lastPunch = ResourceHandler.GetPropertyValue(lastPunch.PunchModel.Status);
                                }
                                else
                                {
                                    // Joins the localized status, the trimmed date and the time
                                    // with ", ".
                                    _lastPunch = ResourceHandler.GetPropertyValue(lastPunch.PunchModel.Status) + ", " + lastPunch.PunchDate.TrimStart() + ", " + lastPunch.PunchTime;
                                }

                            }
                            else
                            {
                                _hasPunches = false;
                            }
                        }

                    }

                    break;
                // Time sheet tiles reuse the clock icon and show a preformatted hours string from
                // the data model.
                case AppConstants.AppFeature.TimeSheet:
                    _title = ResourceHandler.GetPropertyValue("TimeSheetMenu");
                    _imageName = "Icon_LineClock";
                    _hoursLoggedData = data.TimeSheetHoursLogged;
                    _hasTimeSheet = true;
                    break;
                case AppConstants.AppFeature.Pay:
                    _title = ResourceHandler.GetPropertyValue("tbPaycheck");
                    // Uses the setter rather than the field, so this raises PropertyChanged during
                    // construction.
                    PayTileSubTitle = ResourceHandler.GetPropertyValue("tileNextPaycheck");
                    _imageName = "Icon_Money";
                    _isPay = true;
                    _nextPayDate = data.NextPayDate;
                    // The pay tile drops its bottom padding whenever PayActiv is enabled in the
                    // app context.
                    HasBottomPadding = !Util.Instance.AppContext.HasPayActiv;
                    break;
                case AppConstants.AppFeature.Recognition:
                    _title = ResourceHandler.GetPropertyValue("lblRecognition");
                    _imageName = "recognition_orange";
                    // Set through the property, so a notification fires here as well.
                    IsRecognitionsTile = true;

                    int newRecognitions = 0;
                    // Guarded so a null or empty recognition result leaves the count at zero.
                    if (data.Recognitions != null && data.Recognitions.Count > 0)
                    {
                        // Counts only recognitions created after the time stored in
                        // Settings.LastRecognitionsAccess.
                        newRecognitions = data.Recognitions.Results.Where(x => x.Created > Settings.LastRecognitionsAccess).Count();
                    }

                    // Chooses the wording by count. For example, 5 fills the plural
                    // "NewRecognitions" template with 5, 1 uses the singular text, and 0 uses
                    // "NoNewRecognitions".
                    NewRecognitions = newRecognitions > 1 ? string.Format(ResourceHandler.GetPropertyValue("NewRecognitions"), newRecognitions) :
                        newRecognitions == 1 ? ResourceHandler.GetPropertyValue("NewRecognition") :
                        ResourceHandler.GetPropertyValue("NoNewRecognitions");
                    // Counts above 99 are capped in the text. For example, 150 replaces the
                    // earlier string with the plural template filled with "99+", raising a second
                    // notification.
                    if (newRecognitions > 99)
                    {
                        NewRecognitions = string.Format(ResourceHandler.GetPropertyValue("NewRecognitions"), "99+");
                    }

                    HasBottomPadding = true;
                    break;
                case AppConstants.AppFeature.PayActiv:
                    _title = ResourceHandler.GetPropertyValue("AccessEarnedWages");
                    // Expects data.earnedWages to be set, because Balance is read without a null
                    // check. The balance is inserted into the localized "EarnedWages" format
                    // string.
                    PayActivSubText = string.Format(ResourceHandler.GetPropertyValue("EarnedWages"), data.earnedWages.Balance);
                    IsPayActivTile = true;
                    HasBottomPadding = true;
                    break;
                case AppConstants.AppFeature.Calendar:
                    _title = ResourceHandler.GetPropertyValue("tileCalendarTitle");
                    NextShiftText = ResourceHandler.GetPropertyValue("lblNextShift");
                    _imageName = "Icon_Calendar";
                    _isCalendar = true;
                    // Date and time are combined into one string, for example the NextShift text
                    // plus ", " plus the NextShiftTime text. If NextShift is null or empty, the
                    // whole value is null, so Data returns null. _nextShiftTime itself is not set
                    // here.
                    _nextShift = !string.IsNullOrEmpty(data.NextShift) ? data.NextShift + ", " + data.NextShiftTime : null;
                    break;
                case AppConstants.AppFeature.TimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbTimeOff");
                    _imageName = "Icon_timeoff";
                    _isTimeOff = true;
                    // Stores the caller's balances list by reference.
                    _timeoffBalances = data.TimeOffBalances;
                    break;
                case AppConstants.AppFeature.ManageTimeOff:
                    _title = ResourceHandler.GetPropertyValue("tbManageTimeOff");
                    _isManageTimeOff = true;
                    // The pending-request value arrives as a preformatted string and is surfaced
                    // through Data.
                    _pendingTimeOffRequests = data.PendingTimeOffRequests;
                    // Padding is kept only when the employees tile is visible and the my-team tile
                    // is not.
                    HasBottomPadding = Util.Instance.AppContext.ManageEmployeesVisible && !Util.Instance.AppContext.ManageMyTeamVisible;
                    break;
                case AppConstants.AppFeature.ManageTimeCardApprovals:
                    _title = ResourceHandler.GetPropertyValue("ManageTimeCardApprovals");
                    _isManageTimeCardApprovals = true;
                    ExceptionsDisplay = data.TotalExceptions;
                    CriticalExceptionsDisplay = data.CriticalExceptions;
                    ApprovalsNeededDisplay = data.ApprovalsNeeded;
                    // Only the exact empty string hides the missed-punch row. A null value also
                    // passes this test and counts as visible.
                    _isMissedPunchRequestsVisible = data.MissedPunchRequests != string.Empty;
                    MissedPunchRequestsDisplay = data.MissedPunchRequests;
                    // Padding is applied only when neither the time-off management nor the
                    // employees tile is visible.
                    HasBottomPadding = !Util.Instance.AppContext.ManageTimeOffVisible && !Util.Instance.AppContext.ManageEmployeesVisible;
                    break;
                case AppConstants.AppFeature.Benefits:
                // Both features share the benefits title and icon; only Bswift also sets
                // IsBswiftTile, through the setter.
                case AppConstants.AppFeature.Bswift:
                    _title = ResourceHandler.GetPropertyValue("lblMyBenefits");
                    _imageName = "Icon_Benefits";
                    if (feature == AppConstants.AppFeature.Bswift)
                    {
                        IsBswiftTile = true;
                    }
                    break;
                case AppConstants.AppFeature.CompanyLearning:
                    _title = ResourceHandler.GetPropertyValue("lblCompanyLearning");
                    _isLearning = true;
                    // Evaluated once here with the install flag captured in the constructor.
                    _isLearningTileAndNoLMSAppInstalled = _isLearning && !_isLMSAppInstalled;
                    _imageName = "icon_learning";
                    break;
                case AppConstants.AppFeature.MyDocuments:
                    _title = ResourceHandler.GetPropertyValue("MyDocuments");
                    _isDisplayCountsTile = true;
                    // The document count comes through ?. and is formatted into the
                    // "TotalDocuments" template. If MyDocuments is null, string.Format receives
                    // null and renders it as an empty string.
                    CountsDisplay = string.Format(ResourceHandler.GetPropertyValue("TotalDocuments"), data.MyDocuments?.Count);
                    _imageName = "icon_mydocuments_orange";
                    break;
                case AppConstants.AppFeature.Ximble:
                    _title = ResourceHandler.GetPropertyValue("XimbleMenu");
                    // Drives IsNavigationIconVisible, which then depends on whether the Ximble app
                    // is installed.
                    _isXimble = true;
                    _imageName = "icon_zallaria_scheduling";
                    break;
                case AppConstants.AppFeature.CompanyDirectory:
                    // Sets only the title and icon; IsDirectoryTile is not touched here.
                    _title = ResourceHandler.GetPropertyValue("lblCompanyDirectory");
                    _imageName = "icon_company";
                    break;
                case AppConstants.AppFeature.ATS:
                    _isAts = true;
                    _title = ResourceHandler.GetPropertyValue("ATS");
                    _imageName = "icon_recruiting";
                    // A count of "0" is replaced by the localized "AlertNo" word and then followed
                    // by the label. For example, "3" becomes "3" plus a space plus the ActiveJobs
                    // text.
                    _activeJobs = (data.ActiveJobs == "0" ? 
                        ResourceHandler.GetPropertyValue("AlertNo") : 
                        data.ActiveJobs) + " " + ResourceHandler.GetPropertyValue("ActiveJobs");
                    // The comparison is against the exact string "99+". In that case
                    // _newApplicants and _offerStage stay null and IsActiveJobsWithinRange is
                    // false.
                    if (data.ActiveJobs != "99+")
                    {
                        // Same "0" substitution rule as active jobs, applied to new applicants and
                        // offer stage.
                        _newApplicants = (data.NewApplicants == "0" ?
                            ResourceHandler.GetPropertyValue("AlertNo") :
                            data.NewApplicants) + " " + ResourceHandler.GetPropertyValue("NewApplicants");
                        _offerStage = (data.OfferStage == "0" ?
                            ResourceHandler.GetPropertyValue("AlertNo") :
                            data.OfferStage) + " " + ResourceHandler.GetPropertyValue("OfferStage");
                        IsActiveJobsWithinRange = true;
                    }
                    else
                    {
                        IsActiveJobsWithinRange = false;
                    }
                    HasBottomPadding = true;
                    break;
                case AppConstants.AppFeature.ManageEmployees:
                    _isManageEmployees = true;
                    // With both permissions the title is "MyTeam". With only ManageEmployees it is
                    // "ManagePeople". Without ManageEmployees, _title stays null.
                    if (Util.Instance.AccessPermissions.HasManageMyTeam && Util.Instance.AccessPermissions.HasManageEmployees)
                    {
                        _title = ResourceHandler.GetPropertyValue("MyTeam");
                    }
                    else if (Util.Instance.AccessPermissions.HasManageEmployees && !Util.Instance.AccessPermissions.HasManageMyTeam)
                    {
                        _title = ResourceHandler.GetPropertyValue("ManagePeople");
                    }
                    _imageName = "icon_managetimeoff_tile";

                    // This value is true when neither the time-off management tile nor time-card
                    // approvals is visible in the app context.
                    var hasOtherManageVisible = !Util.Instance.AppContext.ManageTimeOffVisible &&
                        !Util.Instance.AppContext.ManageTimeCardApprovals;
                    // Padding applies only when those other manager tiles are absent and the user
                    // has ManageEmployees without ManageMyTeam.
                    HasBottomPadding =  hasOtherManageVisible && (Util.Instance.AccessPermissions.HasManageEmployees && !Util.Instance.AccessPermissions.HasManageMyTeam);
                    break;
                case AppConstants.AppFeature.ViewAllPeople:
                    _title = ResourceHandler.GetPropertyValue("ViewAllPeople");
                    _isViewAllPeopleTile = true;
                    HasBottomPadding = true;
                    break;
                case AppConstants.AppFeature.CompanyNews:
                    _title = ResourceHandler.GetPropertyValue("CompanyNews");
                    _isDisplayCountsTile = true;
                    // With the ?. operator, a null list makes both comparisons false, so it shows
                    // "NoArticles". For example, 3 articles fill the "Articles" template with 3,
                    // and exactly 1 uses the singular "Article" text.
                    CountsDisplay = data.Articles?.Count > 1 ? string.Format(ResourceHandler.GetPropertyValue("Articles"), data.Articles?.Count) : data.Articles?.Count == 1 ? ResourceHandler.GetPropertyValue("Article"): ResourceHandler.GetPropertyValue("NoArticles");
                    _imageName = "icon_company_news";
                    break;

                // Any feature without its own case gets the loading title and a generic icon, and
                // no tile flags.
                default:
                    _title = ResourceHandler.GetPropertyValue("Loading");
                    _imageName = "feedback_icon";
                    break;
            }

        }
        /// <summary>
        /// The properties are updated on the UI thread so bound views see the change safely. A null
        /// server time leaves the current values unchanged.
        /// </summary>
        public void LoadPunchClock(ServerTimeModel serverTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                if (serverTime != null)
                {
                    // Formats as 12-hour time with an AM/PM designator and appends the time zone
                    // with no separator. For example, 14:05 becomes "02:05 PM" followed directly
                    // by TimeZone.
                    ServerTime = serverTime.Time.ToString("hh:mm tt") + serverTime.TimeZone;
                    ServerTimeData = serverTime;
                }
            });
        }
        /// <summary>
        /// Unlike LoadPunchClock, these setters run on the caller's thread. The error message shows
        /// only on time-card tiles because of the HasServerTimeError getter.
        /// </summary>
        public void HandleError(System.Exception error)
        {
            ServerTime = "Error";
            HasServerTimeError = true;
        }
    }
   
    /// <summary>
    /// Input bag for DoneTemplateViewModel. LoadData reads only the members that match the tile's
    /// feature, and most counts arrive as preformatted strings.
    /// </summary>
    public class TileDataModel
    {
        public ServerTimeModel ServerTime { get; set; }

        public List<PunchViewModel> Punches { get; set; }

        public string NextPayDate { get; set; }

        public string NextShift { get; set; }

        public string NextShiftTime { get; set; }

        public List<TimeOffAccrualDetails> TimeOffBalances { get; set; }

        public string PendingTimeOffRequests { get; set; }

        public string TotalExceptions { get; set; }

        public string CriticalExceptions { get; set; }

        public PayPeriodReviewModel PayPeriodReview { get; set; }

        public string ApprovalsNeeded { get; set; }

        /// <summary>
        /// The approvals tile hides the missed-punch row only when this is exactly the empty
        /// string.
        /// </summary>
        public string MissedPunchRequests { get; set; }

        public string TimeSheetHoursLogged { get; set; }

        public List<Article> Articles { get; set; }

        public List<Document> MyDocuments { get; set; }

        public string NewApplicants { get; set; }

        /// <summary>
        /// The ATS case compares this against "0" and "99+" as exact strings, so the producer's
        /// formatting decides the displayed wording.
        /// </summary>
        public string ActiveJobs { get; set; }

        public string OfferStage { get; set; }

        /// <summary>
        /// The recognition case reads Count, then filters Results by creation time against the last
        /// access setting.
        /// </summary>
        public RecognitionPaginatedResult<RecognitionModel> Recognitions { get; set; }
        public UserProfile RecognitionsUserProfile { get; set; }
        /// <summary>
        /// Required for the PayActiv tile, which reads Balance without a null check.
        /// </summary>
        public EarnedWagesResponseModel earnedWages { get; set; }
    }
}
