/*
 * Drives a day-by-day time sheet page for the selected client's employee. LoadTimeSheetData
 * fetches the day's detail, which holds the pay period bounds and time card days.
 * LoadAllocationsData then subscribes to the allocations for that pay period, and the nested
 * AllocationsLoader passes the results to Initialize or HandleError. Initialize expands every
 * allocation into one row per pay period day, and BuildAllocationsDisplay filters those rows to a
 * single date and recomputes the totals and navigation flags. PostChanges and DeleteAllocation
 * send edits through the service, then ReloadPage runs both loads again with IsUpdate set so the
 * page returns to the same day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using BrideLor.Interfaces;
using BrideLor.Models;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.Views;
using Xamarin.Forms;

namespace BrideLor.ViewModels.TimeSheet
{
    /// <summary>
    /// Implements IObservableDataHandler so the nested AllocationsLoader can hand allocation
    /// results and errors back to this instance through Initialize and HandleError.
    /// </summary>
    public class TimeSheetDetailsViewModel : ViewModelBase, IObservableDataHandler <TimeSheetDailyAllocations>
    {
        /// <summary>
        /// Resolved from DependencyService in the constructor; every use goes through a
        /// null-conditional call, so a missing platform implementation only means no spinner is
        /// shown.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Filled by LoadTimeSheetData and read by nearly every other method for the pay period
        /// start and end dates and the TimeCardDays list, so it must be set before allocations are
        /// loaded or displayed.
        /// </summary>
        public TimeSheetDailyDetail TimeSheetDailyDetail;
        /// <summary>
        /// Set in Initialize from the observer's data; its AllocationDetails, UnAllocatedHours and
        /// UnallocatedTotalHours feed the row list and the hour totals.
        /// </summary>
        public TimeSheetDailyAllocations TimeSheetDailyAllocations;
        /// <summary>
        /// Month-abbreviation, two-digit day and four-digit year pattern, used only for the pay
        /// period range text in Initialize.
        /// </summary>
        private const string DATEFORMAT = "MMM dd, yyyy";
        /// <summary>
        /// The date currently on screen. BuildAllocationsDisplay assigns it, the next/previous
        /// commands step from it by one day, and PostChanges and ReloadPage read it.
        /// </summary>
        public DateTime currentDate;
        /// <summary>
        /// The day to reopen after a reload. LoadTimeSheetData fetches this date when IsUpdate is
        /// true, and Initialize shows it when showToday is false.
        /// </summary>
        public DateTime selectedDate;
        /// <summary>
        /// Replaced with a new service on each load. PostChanges and DeleteAllocation reuse
        /// whichever instance the last load created, so they depend on a load having run first.
        /// </summary>
        private ITimeSheetService timeSheetPrivateApi;
        /// <summary>
        /// Pay period bounds as yyyy-MM-dd strings, set in LoadAllocationsData and reused by
        /// DeleteAllocation to limit the deletion to the same period.
        /// </summary>
        private string startDate;
        private string endDate;
        /// <summary>
        /// One row per allocation group per pay period day, rebuilt from scratch by
        /// BuildCompletePayPeriodDailyDisplayList. The day view, the totals, the selection sums and
        /// the delete sums all filter this list.
        /// </summary>
        private List<TimeSheetDailyDisplay> PayPeriodAllocations;
        /// <summary>
        /// Chooses whether Initialize opens on today or on selectedDate. LoadTimeSheetData sets it
        /// to true on a first load, and ReloadPage clears it.
        /// </summary>
        public bool showToday;
        /// <summary>
        /// Set by SelectAllocationCommand just before AllocationSelected is raised, together with
        /// the two hour sums below, so handlers of that event can read them.
        /// </summary>
        public string selectedGroupId;
        public double selectedGroupIdHours;
        public double selectedGroupIdOtherHours;

        /// <summary>
        /// False on a first load, which shows the loading text and fetches today. PostChanges and a
        /// successful delete set it to true, so reloads fetch selectedDate and skip the loading
        /// placeholder.
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// The day's hours by note, as the page's hour fields change them.
        /// </summary>
        public List<GroupedTimeSheet> TimeSheet { get; } = new List<GroupedTimeSheet>();
        
        /// <summary>
        /// Holds the error text and the flags for the no-records text and the refresh option.
        /// HandleError and the loads toggle these flags to switch the page between loading, error
        /// and data states.
        /// </summary>
        private RefreshObject _refreshObj;
        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        private string _dayDetail;
        public string DayDetail
        {
            get { return _dayDetail; }
            set
            {
                _dayDetail = value;
                OnPropertyChanged(nameof(DayDetail));
            }
        }

        private string _payPeriodTitle;
        public string PayPeriodTitle
        {
            get { return _payPeriodTitle; }
            set
            {
                _payPeriodTitle = value;
                OnPropertyChanged(nameof(PayPeriodTitle));
            }
        }

        private string _payPeriodValue;
        public string PayPeriodValue
        {
            get { return _payPeriodValue; }
            set
            {
                _payPeriodValue = value;
                OnPropertyChanged(nameof(PayPeriodValue));
            }
        }

        private bool _hasDailyData;
        public bool HasDailyData
        {
            get { return _hasDailyData; }
            set
            {
                _hasDailyData = value;
                OnPropertyChanged(nameof(HasDailyData));
            }
        }

        private List<TimeSheetDailyDisplay> _dailyAllocations;
        /// <summary>
        /// Assigning this also sets HasAllocations, which is false for a null or empty list and
        /// true otherwise, so the view's empty state follows every change of day.
        /// </summary>
        public List<TimeSheetDailyDisplay> DailyAllocations
        {
            get { return _dailyAllocations; }
            set
            {
                _dailyAllocations = value;
                if(_dailyAllocations == null || !_dailyAllocations.Any())
                {
                    HasAllocations = false;
                }
                else
                {
                    HasAllocations = true;
                }
                OnPropertyChanged(nameof(DailyAllocations));
            }
        }

        private bool _hasAllocations;
        public bool HasAllocations
        {
            get { return _hasAllocations; }
            set
            {
                _hasAllocations = value;
                OnPropertyChanged(nameof(HasAllocations));
            }
        }

        private string _noRecordsText;
        public string NoRecordsText
        {
            get { return _noRecordsText; }

            // The setter is private; only the load methods and Initialize change this text,
            // switching between the loading and no-records messages.
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private bool _hasNextDay;
        public bool HasNextDay
        {
            get { return _hasNextDay; }
            set
            {
                _hasNextDay = value;
                OnPropertyChanged(nameof(HasNextDay));
            }
        }

        private bool _hasPreviousDay;
        public bool HasPreviousDay
        {
            get { return _hasPreviousDay; }
            set
            {
                _hasPreviousDay = value;
                OnPropertyChanged(nameof(HasPreviousDay));
            }
        }

        private string _todayHours;
        public string TodayHours
        {
            get { return _todayHours; }
            set
            {
                _todayHours = value;
                OnPropertyChanged(nameof(TodayHours));
            }
        }

        private string _totalHours;
        public string TotalHours
        {
            get { return _totalHours; }
            set
            {
                _totalHours = value;
                OnPropertyChanged(nameof(TotalHours));
            }
        }
        
        private string _punchedHours;
        public string PunchedHours
        {
            get { return _punchedHours; }
            set
            {
                _punchedHours = value;
                OnPropertyChanged(nameof(PunchedHours));
            }
        }
        
        private bool _hasPunchedHours;
        public bool HasPunchedHours
        {
            get { return _hasPunchedHours; }
            set
            {
                _hasPunchedHours = value;
                OnPropertyChanged(nameof(HasPunchedHours));
            }
        }

        private string _managerHoursText;
        public string ManagerHoursText
        {
            get { return _managerHoursText; }
            set
            {
                _managerHoursText = value;
                OnPropertyChanged(nameof(ManagerHoursText));
            }
        }
        
        private bool _isDayEditable;
        public bool IsDayEditable
        {
            get { return _isDayEditable; }
            set
            {
                _isDayEditable = value;
                OnPropertyChanged(nameof(IsDayEditable));
            }
        }

        public ICommand DeleteAllocationCommand { get; private set; }
        public ICommand SelectAllocationCommand { get; private set; }
        public ICommand ShowNextDayCommand { get; private set; }
        public ICommand ShowPreviousDayCommand { get; private set; }
        public ICommand PostAllocationHoursCommand { get; private set; }
        /// <summary>
        /// Raised with empty event args after SelectAllocationCommand has stored selectedGroupId
        /// and its pay period hour sums.
        /// </summary>
        public EventHandler AllocationSelected { get; set; }

        public TimeSheetDetailsViewModel()
        {
            // Starts with the no-records text and the refresh option both hidden;
            // LoadTimeSheetData and HandleError switch them later.
            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTimeSheetRefreshError");
            _activityIndicator = DependencyService.Get<IActivityIndicator>();            
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = false;
            showToday = false;
            IsUpdate = false;
            ManagerHoursText = ResourceHandler.GetPropertyValue("lblManagerHours");

            // The command parameter must be a TimeSheetDailyDisplay row; only its GroupId is
            // passed on, so the delete covers the whole group rather than one day.
            DeleteAllocationCommand = new Command(param =>
            {
                var day = (TimeSheetDailyDisplay)param;
                DeleteAllocation(day.GroupId);
            });

            SelectAllocationCommand = new Command(param =>
            {
                var day = (TimeSheetDailyDisplay)param;
                selectedGroupId = day.GroupId;
                // Both sums run over the whole pay period for the group, not just the shown day.
                // For example, rows with 2 project hours on one day and 3 on another give
                // selectedGroupIdHours = 5.
                selectedGroupIdHours = PayPeriodAllocations.Where(p => p.GroupId == day.GroupId).Sum(d => d.OriginalHours);
                selectedGroupIdOtherHours = PayPeriodAllocations.Where(p => p.GroupId == day.GroupId).Sum(d => d.OtherHours);
                AllocationSelected?.Invoke(this, EventArgs.Empty);
            }
            );

            // Has no bounds check of its own and rebuilds the view from the already-loaded rows
            // without a service call; HasNextDay and HasPreviousDay are what limit navigation to
            // the pay period.
            ShowNextDayCommand = new Command(() =>
            {
                _activityIndicator?.ShowActivityIndicator();
                for (int i = 0; i < 200000; i++){}

                BuildAllocationsDisplay(currentDate.AddDays(1));
                _activityIndicator?.HideActivityIndicator();
            });

            ShowPreviousDayCommand = new Command(() =>
            {
                _activityIndicator?.ShowActivityIndicator();
                for (int i = 0; i < 200000; i++){}

                BuildAllocationsDisplay(currentDate.AddDays(-1));
                _activityIndicator?.HideActivityIndicator();
            });

            PostAllocationHoursCommand = new Command(() =>
            {
                PostChanges();
            });
        }

        /// <summary>
        /// Blocks on the service task's Result until the detail arrives, so TimeSheetDailyDetail is
        /// set by the time this method returns, and LoadAllocationsData can run right after it.
        /// </summary>
        public void LoadTimeSheetData()
        {
            if (!IsUpdate)
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeSheet");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                showToday = true;
            }

            // A first load always fetches today. After an update it fetches the day the user was
            // on, so the pay period detail matches that day.
            var date = !IsUpdate ? DateTime.Now.Date : selectedDate.Date;
        
            try
            {
                _activityIndicator?.ShowActivityIndicator();               
                timeSheetPrivateApi = ServiceFactory.CreateTimeSheetService();
                // The day is sent as a yyyy-MM-dd string, and the two further date arguments are
                // both DateTime.MinValue in the same format.
                TimeSheetDailyDetail = timeSheetPrivateApi.GetTimeSheetTask(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, date.ToString("yyyy-MM-dd"), DateTime.MinValue.Date.ToString("yyyy-MM-dd"), DateTime.MinValue.Date.ToString("yyyy-MM-dd")).Result;
            }
            catch (AppNetworkError exc)
            {
                Logger.ReportException(exc);
                // Network errors show the app-wide network message and leave the page state as it
                // is. Any other failure goes to HandleError, which offers a refresh.
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
            finally
            {
                _activityIndicator?.HideActivityIndicator();
                // Runs on success and on failure, so the spinner is always hidden and the access
                // event is always logged once per call.
                Logger.TrackEvent("User Accessed Time Sheet");
            }
        }

        public void LoadAllocationsData()
        {
            // Returns silently when there is no detail, or when both ClientId and EmployeeUid are
            // zero, so no allocation request is made and the page keeps its current text.
            if(TimeSheetDailyDetail == null || ((TimeSheetDailyDetail.ClientId == 0) && TimeSheetDailyDetail.EmployeeUid == 0))
            {
                return;
            }

            if (!IsUpdate)
            {
                NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeSheet");
                RefreshObj.DataRefresh = false;
                RefreshObj.IsNoRecordsTextVisible = true;
                HasDailyData = false;
            }

            // Stored as fields so DeleteAllocation can send the same pay period range later.
            startDate = TimeSheetDailyDetail.PayPeriodStartDate.Date.ToString("yyyy-MM-dd");
            endDate = TimeSheetDailyDetail.PayPeriodEndDate.Date.ToString("yyyy-MM-dd");
            
            try
            {
                _activityIndicator?.ShowActivityIndicator();
                timeSheetPrivateApi = ServiceFactory.CreateTimeSheetService();
                // Results arrive through AllocationsLoader.OnNext, which calls Initialize, and
                // errors arrive through OnError, which calls HandleError. The spinner started here
                // is hidden in those paths, and in the catch blocks only when subscribing throws.
                timeSheetPrivateApi.GetAllocations(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, startDate, endDate).Subscribe(new AllocationsLoader(this));
            }
            catch(AppNetworkError exc)
            {
                Logger.ReportException(exc);
                _activityIndicator?.HideActivityIndicator();
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                _activityIndicator?.HideActivityIndicator();
                HandleError(exc);
            }
            finally
            {
                // Unlike LoadTimeSheetData, there is no spinner hide here, because the data may
                // arrive after this method has returned.
                Logger.TrackEvent("User Accessed Time Sheet");
            }
        }

        /// <summary>
        /// HasDailyData is cleared at once, and the remaining UI updates are queued onto the main
        /// thread through Device.BeginInvokeOnMainThread.
        /// </summary>
        public void Initialize(TimeSheetDailyAllocations data)
        {
            HasDailyData = false;
            Device.BeginInvokeOnMainThread(() =>
                {
                    // Null data shows the no-records message, hides the spinner and leaves
                    // HasDailyData false, without touching the previous rows.
                    if(data == null)
                    {
                        NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeSheetRecords");
                        _activityIndicator?.HideActivityIndicator();
                        return;
                    }

                    RefreshObj.IsNoRecordsTextVisible = false;
                   
                    CultureInfo culture = new CultureInfo(BrideLorMainApp.Language);
                    _activityIndicator?.HideActivityIndicator();
                    // The title reads as the current pay period when today falls within the start
                    // and end dates, both inclusive; otherwise it reads as the previous pay
                    // period. Either label is upper-cased and followed by a colon.
                    PayPeriodTitle = DateTime.Now.Date >= TimeSheetDailyDetail.PayPeriodStartDate.Date && DateTime.Now.Date <= TimeSheetDailyDetail.PayPeriodEndDate.Date ?
                                        string.Format("{0}:", ResourceHandler.GetPropertyValue("lblCurrentPayPeriod").ToUpper()) :
                                        string.Format("{0}:", ResourceHandler.GetPropertyValue("lblPreviousPayPeriod").ToUpper());

                    PayPeriodValue = $"{ TimeSheetDailyDetail.PayPeriodStartDate.ToString(DATEFORMAT, culture) } - { TimeSheetDailyDetail.PayPeriodEndDate.ToString(DATEFORMAT, culture) }"; 
                    HasDailyData = true;
                    // Must be assigned before the list is built and the day is shown, because both
                    // methods read this field.
                    TimeSheetDailyAllocations = data;

                    BuildCompletePayPeriodDailyDisplayList();

                    // After a post or delete, showToday is false, so the page returns to the day
                    // the user was editing instead of jumping to today.
                    if (showToday)
                    {
                        BuildAllocationsDisplay(DateTime.Now.Date);
                    }
                    else
                    {
                        BuildAllocationsDisplay(selectedDate.Date);
                    }
                }
            );
        }

        /// <summary>
        /// Builds the full grid for the pay period: first a zero-hour row for every day of every
        /// allocation, then the day totals from each allocation's hours are written into the
        /// matching rows.
        /// </summary>
        private void BuildCompletePayPeriodDailyDisplayList()
        {
            PayPeriodAllocations = new List<TimeSheetDailyDisplay>();
            foreach (var allocation in TimeSheetDailyAllocations.AllocationDetails)
            {
                var laborCategoryItems = string.Empty;
                // Joins the labor categories as "code - name" pairs separated by ", ". For
                // example, two items produce "A - X, B - Y, ", and the trailing two characters are
                // removed below to give "A - X, B - Y".
                if (allocation.TimeAllocationLaborCategory.Any())
                {
                    foreach (var item in allocation.TimeAllocationLaborCategory)
                    {
                        laborCategoryItems += string.Format("{0} - {1}, ", item.LaborCode, item.Name);
                    }
                }
                
                if(!string.IsNullOrEmpty(laborCategoryItems))
                {
                    laborCategoryItems = laborCategoryItems.Substring(0, laborCategoryItems.Length - 2);
                }

                // Each day is computed as start plus index rather than by repeated addition. The
                // do-while adds at least one row even if the end date is before the start, and
                // otherwise one row per day inclusive: a 14-day period gives 14 rows per
                // allocation.
                var startDate = TimeSheetDailyDetail.PayPeriodStartDate;
                var currentPayDate = startDate;
                var index = 0;

                do
                {
                    PayPeriodAllocations.Add(new TimeSheetDailyDisplay
                    {
                        GroupId = allocation.GroupId,
                        DepartmentName = allocation.DepartmentName,
                        LaborCategoryItems = laborCategoryItems,
                        HasLaborCategoryItems = !string.IsNullOrEmpty(laborCategoryItems) ? true : false,
                        HourId = Guid.Empty.ToString(),
                        Hours = 0,
                        OriginalHours = 0,
                        TimeSheetDate = currentPayDate
                    });
                    index++;
                    currentPayDate = startDate.AddDays(index);
                }
                while(currentPayDate.Date <= TimeSheetDailyDetail.PayPeriodEndDate.Date);

                // Allocations with no hours in the period keep their all-zero rows.
                if (allocation.PayPeriodTotalHours > 0)
                {
                    foreach (var item in allocation.AllocationHours)
                    {
                        // Finds the row for this group on the hour's date. Hours dated outside the
                        // generated days find no row and are skipped.
                        var index2 = PayPeriodAllocations.FindIndex(x => x.GroupId == allocation.GroupId && x.TimeSheetDate.Date.Equals(item.DisplayDate.Date));
                        if(index2 >= 0)
                        {
                            // Overwrites the row's date with the hour's DisplayDate; the day
                            // filter compares only the Date part, so any time of day carried in
                            // does not affect which day shows the row.
                            PayPeriodAllocations[index2].TimeSheetDate = item.DisplayDate;
                            // The source name is compared in lower case. Project time sheet hours
                            // become editable Hours with their HourId; any other source is shown
                            // as OtherHours and flagged. A later hour for the same row replaces
                            // the earlier value rather than adding to it.
                            if (item.AllocationHourAssociation.Source.ToLower().Equals("projecttimesheet"))
                            {
                                PayPeriodAllocations[index2].Hours = (double)item.AllocationDayTotal;
                                PayPeriodAllocations[index2].OriginalHours = (double)item.AllocationDayTotal;
                                PayPeriodAllocations[index2].HourId = item.HourId;
                            }
                            else
                            {
                                PayPeriodAllocations[index2].HasOtherHours = true;
                                PayPeriodAllocations[index2].OtherHours = (double)(item.Total);
                            }
                        }                      
                    }
                }
            }         
        }

        /// <summary>
        /// Redraws the page for one date from the rows already built, with no service call. Every
        /// row's TimeSheetDate must fall within the pay period.
        /// </summary>
        private void BuildAllocationsDisplay(DateTime date)
        {
            // The previous and next buttons are enabled only strictly inside the pay period, so
            // the first day has no previous and the last day has no next.
            HasPreviousDay = date.Date > TimeSheetDailyDetail.PayPeriodStartDate.Date;
            HasNextDay = date.Date < TimeSheetDailyDetail.PayPeriodEndDate.Date;

            currentDate = date;
            CultureInfo culture = new CultureInfo(BrideLorMainApp.Language);
            // Builds the weekday name, then " -", the today label and ", " when the date is today
            // (otherwise just ", "), then the abbreviated month and day, all in the app language's
            // culture.
            DayDetail = String.Format("{0}{1}{2}", date.ToString("dddd", culture), date.Date == DateTime.Now.Date ? " -" + ResourceHandler.GetPropertyValue("lblToday") + ", " : ", ", date.ToString("MMM dd", culture));
            DailyAllocations = PayPeriodAllocations.Where(d => d.TimeSheetDate.Date == date).OrderBy(a => a.DepartmentName).ToList();

            // Unallocated punches for the day; a day with no entry counts as 0.
            var todayPunches = TimeSheetDailyAllocations.UnAllocatedHours.FirstOrDefault(x => x.DisplayDate.Date.Equals(date.Date));
            var today = todayPunches == null ? 0 : todayPunches.Total;

            PunchedHours = Util.Instance.TruncateToTwoDecimals((double)today);
            HasPunchedHours = today > 0 ? true : false;
            // The day total adds the project hours, the other-source hours and the punched hours.
            // For example, 3 + 1.5 + 2 = 6.5 is passed to TruncateToTwoDecimals.
            TodayHours = Util.Instance.TruncateToTwoDecimals((DailyAllocations.Sum(a => a.Hours) + DailyAllocations.Sum(a => a.OtherHours) + (double)today));
            // The pay period total uses every row of every group plus the unallocated total for
            // the whole period, so it does not change when the user moves between days.
            TotalHours = Util.Instance.TruncateToTwoDecimals((PayPeriodAllocations.Sum(d => d.Hours) + PayPeriodAllocations.Sum(d => d.OtherHours)
                + TimeSheetDailyAllocations.UnallocatedTotalHours));

            // Finds the time card whose DisplayDate string equals the date in invariant MM/dd/yyyy
            // form; a locked day makes the page read-only.
            IsDayEditable = !TimeSheetDailyDetail.TimeCardDays.Where(x => x.DisplayDate.Equals(date.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture))).FirstOrDefault().IsLocked;
        }

        /// <summary>
        /// Collects changes for the shown day only and sends them in one post. IsUpdate is set
        /// first, so the reload after a successful post keeps the page on currentDate.
        /// </summary>
        private void PostChanges()
        {
            IsUpdate = true;
            var updates = new List<TimeSheetAllocationHours>();
            foreach (var allocation in DailyAllocations)
            {
                // A row with no hour record (empty GUID HourId) and positive hours becomes a new
                // entry. Every other row is checked below against the existing time card hours.
                if(allocation.HourId == Guid.Empty.ToString() && allocation.Hours > 0)
                {
                    var allocationDetail = TimeSheetDailyAllocations.AllocationDetails.Where(a => a.GroupId == allocation.GroupId).First();
                    // New entries carry the empty GUID as HourId, currentDate as both start and
                    // display date, and the hours in "#0.0000" form, so 2.5 is sent as "2.5000".
                    var timeSheetAllocation = new TimeSheetAllocationHours
                    {
                        ClientId = TimeSheetDailyDetail.ClientId,
                        EmployeeUid = TimeSheetDailyDetail.EmployeeUid.ToString(),
                        DepartmentUid = allocationDetail.DepartmentUid.ToString(),
                        EarningCodeUid = string.Empty,
                        StartDateTime = currentDate.Date.ToString("MM/dd/yyyy"),
                        DisplayDate = currentDate.Date.ToString("MM/dd/yyyy"),
                        CanBeProcessed = true,
                        IsEdited = true,
                        DisplayHhMm = true,
                        AllocationGroupId = allocation.GroupId,
                        Status = 0,
                        Total = String.Format("{0:#0.0000}", allocation.Hours),
                        TotalString = String.Format("{0:#0.0000}", allocation.Hours),
                        AllocationAssociatedHourIds = new List<string> { "undefined" },
                        LaborHourAssociations = new List<LaborHourAssociation>(),
                        EndDateTime = currentDate.ToString("yyyy-MM-ddTHH:mm:ss"),
                        HourId = Guid.Empty.ToString()
                    };
                    
                    // Copies each labor category of the allocation into a LaborHourAssociation, so
                    // the new hours carry the same categories that the row displays.
                    if (allocationDetail.TimeAllocationLaborCategory.Any())
                    {
                        foreach (var laborCategoryItem in allocationDetail.TimeAllocationLaborCategory)
                        {
                            var laborHourAssociation = new LaborHourAssociation
                            {
                                ClientId = TimeSheetDailyDetail.ClientId,
                                EmployeeUid = TimeSheetDailyDetail.EmployeeUid,
                                LaborCategoryId = laborCategoryItem.LaborCategoryId,
                                LaborCategoryItemId = laborCategoryItem.LaborCategoryItemId,
                                LaborCategoryItemName = laborCategoryItem.Name
                            };
                            timeSheetAllocation.LaborHourAssociations.Add(laborHourAssociation);
                        }
                    }

                    updates.Add(timeSheetAllocation);
                }
                else
                {
                    // Looks only at time cards for currentDate, matched by invariant MM/dd/yyyy
                    // string, and only at hours in the same allocation group.
                    foreach (var timecard in TimeSheetDailyDetail.TimeCardDays)
                    {
                        if(timecard.HourList.Any() && timecard.DisplayDate == currentDate.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture))
                        {
                            foreach (var hour in timecard.HourList)
                            {
                                if(hour.AllocationHourAssociation.AllocationGroupId == allocation.GroupId)
                                {                                    
                                    // Sends an update only when the edited hours differ from the
                                    // stored total and the hour came from the project time sheet;
                                    // other-source hours are never posted from here.
                                    if (!allocation.Hours.Equals((double)hour.Total) && hour.AllocationHourAssociation.Source.ToLower().Equals("projecttimesheet"))
                                    {
                                        var timeSheetAllocation = new TimeSheetAllocationHours
                                        {
                                            ClientId = hour.ClientId,
                                            EmployeeUid = hour.EmployeeUid.ToString(),
                                            DepartmentUid = $"{hour.DepartmentUid.GetValueOrDefault()}",
                                            EarningCodeUid = hour.EarningCodeUid,
                                            StartDateTime = hour.StartDateTime.Date.ToString("MM/dd/yyyy"),
                                            DisplayDate = hour.StartDateTime.Date.ToString("MM/dd/yyyy"),
                                            CanBeProcessed = hour.CanBeProcessed,
                                            IsEdited = hour.IsEdited,
                                            DisplayHhMm = true,
                                            AllocationGroupId = hour.AllocationHourAssociation.AllocationGroupId,
                                            Status = hour.Status,
                                            Total = String.Format("{0:#0.0000}", allocation.Hours),
                                            TotalString = String.Format("{0:#0.0000}", allocation.Hours),
                                            AllocationAssociatedHourIds = new List<string> { hour.HourId },
                                            LaborHourAssociations = hour.LaborHourAssociations,
                                            EndDateTime = hour.EndDateTime.ToString("yyyy-MM-ddTHH:mm:ss"),
                                            HourId = hour.HourId,
                                        };
                                        updates.Add(timeSheetAllocation);
                                    }                                    
                                }
                            }
                        }
                    }                   
                }                
            }
            
            // When nothing changed, no request is made and no message is shown, but IsUpdate has
            // already been set.
            if (updates.Count > 0)
            {
                // The post and the reply handling are queued onto the main thread, so this method
                // returns before the result is known.
                Device.BeginInvokeOnMainThread(async () =>
                {
                try
                {
                        _activityIndicator?.ShowActivityIndicator();
                        var response = await timeSheetPrivateApi.PostAllocationHours(updates);
                        if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            var content = await response.Content.ReadAsStringAsync();
                            // The body counts as success only when it is exactly "true", which is
                            // Boolean.TrueString lower-cased; any other body shows the not-updated
                            // toast.
                            if (content.Equals(Boolean.TrueString.ToLower()))
                            {
                                _activityIndicator?.HideActivityIndicator();
                                // Sets the shared TimeSheetUpdated flag on Util.Instance only
                                // after a confirmed save.
                                Util.Instance.TimeSheetUpdated = true;
                                ReloadPage(ResourceHandler.GetPropertyValue("TimesheetUpdated"));
                            }
                            else
                            {
                                _activityIndicator?.HideActivityIndicator();
                                AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("TimesheetNotUpdated"), false, false);
                            }
                        }
                        else
                        {
                            _activityIndicator?.HideActivityIndicator();
                            AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                        }                       
                }
                catch (AppNetworkError exc)
                {
                    Logger.ReportException(exc);
                    _activityIndicator?.HideActivityIndicator();
                    BrideLorMainApp.DisplayNetworkError();
                }
                catch (Exception exc)
                {
                    Logger.ReportException(exc);
                    _activityIndicator?.HideActivityIndicator();                    
                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                }
                finally
                {
                    Logger.TrackEvent("User Updated Time Sheet");
                }
                });
            }
        }

        /// <summary>
        /// Pins selectedDate to the shown day and clears showToday, then runs both loads in order,
        /// so Initialize redraws the same day. The toast is shown only for a non-empty message.
        /// </summary>
        private void ReloadPage(string message)
        {
            selectedDate = currentDate;
            showToday = false;
            LoadTimeSheetData();
            LoadAllocationsData();
            if (!string.IsNullOrEmpty(message))
            {
                AlertsHelper.ShowToast(message, true, false);
            }
        }

        /// <summary>
        /// Hides the spinner on the main thread, hides the daily data and the no-records text, and
        /// turns on the refresh option. It is used by the load catch blocks and by
        /// AllocationsLoader.OnError.
        /// </summary>
        public void HandleError(Exception exc)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasDailyData = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Both sums cover the group's rows across the whole pay period, and they decide both the
        /// dialog text and whether deletion is offered at all.
        /// </summary>
        private void DeleteAllocation(string groupId)
        {
            double hours = PayPeriodAllocations.Where(p => p.GroupId == groupId).Sum(d => d.Hours);
            double otherHours = PayPeriodAllocations.Where(p => p.GroupId == groupId).Sum(d => d.OtherHours);
            string confirmation = SetDeleteMessage(groupId, hours, otherHours);

            // A group that has only other-source hours cannot be deleted: the user gets an
            // information alert with an OK button and no request is sent.
            if(hours.Equals(0) && otherHours > 0)
            {
                AlertsHelper.DisplayAlert(ResourceHandler.GetPropertyValue("lblDeleteAllocation"), 
                                          confirmation, 
                                          ResourceHandler.GetPropertyValue("AlertOk"), 
                                          null);
            }
            else
            {
                AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("lblDeleteAllocation"), 
                    confirmation,
                    ResourceHandler.GetPropertyValue("AlertYes"), 
                    ResourceHandler.GetPropertyValue("AlertNo"),
                    new Action<bool>(yes =>
                    {
                        if (yes)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                            try
                            {
                                    _activityIndicator?.ShowActivityIndicator();
                                    // Deletes the group over the pay period range saved by
                                    // LoadAllocationsData, using the service instance from the
                                    // last load.
                                    var response = await timeSheetPrivateApi.DeleteAllocation(groupId, startDate, endDate);
                                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                                    {
                                        var content = await response.Content.ReadAsStringAsync();
                                        if (content.Equals(Boolean.TrueString.ToLower()))
                                        {
                                            IsUpdate = true;
                                            _activityIndicator?.HideActivityIndicator();
                                            // The shared TimeSheetUpdated flag is set only when
                                            // project hours were removed; deleting an empty group
                                            // reloads without setting it.
                                            if (hours > 0)
                                            {                                                
                                                Util.Instance.TimeSheetUpdated = true;                                                
                                            }
                                            // An empty message makes ReloadPage skip the toast.
                                            ReloadPage(string.Empty);
                                        }
                                        else
                                        {
                                            _activityIndicator?.HideActivityIndicator();
                                            AlertsHelper.ShowToast(ResourceHandler.GetPropertyValue("AllocationNotDeleted"), false, false);
                                        }
                                    }
                                    else
                                    {
                                        _activityIndicator?.HideActivityIndicator();
                                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                                    }
                            }
                            catch (AppNetworkError exc)
                            {
                                Logger.ReportException(exc);
                                _activityIndicator?.HideActivityIndicator();
                                BrideLorMainApp.DisplayNetworkError();
                            }
                            catch (Exception exc)
                            {
                                Logger.ReportException(exc);
                                _activityIndicator?.HideActivityIndicator();                                
                                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk", null);
                            }
                            finally
                            {
                                Logger.TrackEvent("User Accessed Remove Allocation From Time Sheet");
                            }
                            });
                        }
                    }));
            }
        }

        /// <summary>
        /// Picks one of four texts. Project and other hours both positive uses the clear-hours text
        /// with other hours, project hours and a newline. Project hours only, or no hours at all,
        /// uses the delete text. Other hours only uses the cannot-delete text. Amounts use "#0.00",
        /// so 3.5 shows as "3.50".
        /// </summary>
        private string SetDeleteMessage(string groupId, double hours, double otherHours)
        {
            if (hours > 0)
            {
                if (otherHours > 0)
                {
                    return string.Format(ResourceHandler.GetPropertyValue("ClearAllocationHoursConfirmation"),
                       string.Format("{0:#0.00}", otherHours),
                       string.Format("{0:#0.00}", hours),
                       Environment.NewLine);
                }
                else
                {
                    return string.Format(ResourceHandler.GetPropertyValue("DeleteAllocationConfirmation"),
                        string.Format("{0:#0.00}", hours),
                        Environment.NewLine);
                }                    
            }
            else
            {
                if (otherHours > 0)
                {
                    return string.Format(ResourceHandler.GetPropertyValue("CannotDeleteAllocation"),
                       string.Format("{0:#0.00}", otherHours));                                    
                }
                else
                {
                    return string.Format(ResourceHandler.GetPropertyValue("DeleteAllocationConfirmation"),
                       string.Format("{0:#0.00}", hours),
                       Environment.NewLine);
                }
            }
        }

        /* Nested Class implementing IObserver<TimeSheetDailyAllocations>
         * and contains a reference to this wrapping ViewModel
         */
        private class AllocationsLoader : IObserver<TimeSheetDailyAllocations> 
        {
            /// <summary>
            /// The owning view model, passed in through the constructor; the loader keeps no other
            /// state.
            /// </summary>
            private readonly IObservableDataHandler<TimeSheetDailyAllocations> _handler;

            public AllocationsLoader(IObservableDataHandler<TimeSheetDailyAllocations> handler) 
            {
                _handler = handler;
            }

            /// <summary>
            /// Every value pushed by the allocations observable goes to Initialize, which rebuilds
            /// the rows and redraws the day on each emission.
            /// </summary>
            public void OnNext(TimeSheetDailyAllocations value) { _handler.Initialize(value); }
            /// <summary>
            /// Errors from the allocations stream go to HandleError, which hides the spinner and
            /// shows the refresh option.
            /// </summary>
            public void OnError(Exception error) { _handler.HandleError(error); }
            /// <summary>
            /// Completion needs no action, because each value has already been handled in OnNext.
            /// </summary>
            public void OnCompleted() { }
        }
    }
}
