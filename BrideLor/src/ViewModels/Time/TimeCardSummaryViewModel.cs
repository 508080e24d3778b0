/*
 * View model for a time-card summary screen. LoadData requests the employee's summary and
 * subscribes a nested observer that forwards OnNext to Initialize and OnError to HandleError. On
 * the main thread, Initialize sorts each period by its numeric Type into the week, current pay
 * period or last pay period slots. For each it sets the formatted date range, days-until-end text
 * and critical exception counts, and copies the exception flags into shared Util.Instance state.
 * RefreshObj and HasTimeCardSummary drive the loading, empty and retry views, RetryCommand reruns
 * LoadData, and DataLoaded fires after a successful fill.
 */
using System;
using System.Globalization;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor.ViewModels.Time
{
    public class TimeCardSummaryViewModel : ViewModelBase, IObservableDataHandler<TimeCardSummary>
    {
       
        /// <summary>
        /// Resolved through DependencyService and possibly null, so each use is null-conditional.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private TimeCardSummary _timeCardSummary;
        private string _thisWeekDatesText;
        private string _thisPayperiodDatesText;
        private string _lastPayperiodDatesText;
        private string _thisPeriodEndsInDays;
        private RefreshObject _refreshObj;
        private string _noRecordsText;
        private bool _hasTimeCardSummary;

        private bool _hasPunch;
        private int _previousPayPeriodExceptionCount;
        private int _currentPayPeriodExceptionCount;
        private bool _hasAPreviousPayPeriodException;
        private bool _hasACurrentPayPeriodException;

        public ICommand RetryCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Does not load anything; LoadData must be called (or RetryCommand run) to fetch data.
        /// </summary>
        public TimeCardSummaryViewModel()
        {
          
            _activityIndicator = Xamarin.Forms.DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject();
            RetryCommand = new Command(LoadData);
        }
        public string PageName => "TimeCardSummary";

        public PeriodDetails ThisWeekDetails { get; set; }
        public PeriodDetails ThisPayperiodDetails { get; set; }
        public PeriodDetails LastPayperiodDetails { get; set; }

        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }

        public string ThisWeekDatesText
        {
            get => _thisWeekDatesText;
            set
            {
                _thisWeekDatesText = value;
                OnPropertyChanged(nameof(ThisWeekDatesText));
            }
        }

        public string ThisPayperiodDatesText
        {
            get => _thisPayperiodDatesText;
            set
            {
                _thisPayperiodDatesText = value;
                OnPropertyChanged(nameof(ThisPayperiodDatesText));
            }
        }

        public string LastPayperiodDatesText
        {
            get => _lastPayperiodDatesText;
            set
            {
                _lastPayperiodDatesText = value;
                OnPropertyChanged(nameof(LastPayperiodDatesText));
            }
        }

        public string ThisPeriodEndsInDays
        {
            get => _thisPeriodEndsInDays;
            set
            {
                _thisPeriodEndsInDays = value;
                OnPropertyChanged(nameof(ThisPeriodEndsInDays));
            }
        }

        public bool HasTimeCardSummary
        {
            get => _hasTimeCardSummary;
            set
            {
                _hasTimeCardSummary = value;
                OnPropertyChanged(nameof(HasTimeCardSummary));
            }
        }

        public bool HasPunch
        {
            get => _hasPunch;
            set
            {
                _hasPunch = value;
                OnPropertyChanged(nameof(HasPunch));
            }
        }

        public bool HasAPreviousPayPeriodException
        {
            get => _hasAPreviousPayPeriodException;
            set
            {
                _hasAPreviousPayPeriodException = value;
                OnPropertyChanged(nameof(HasAPreviousPayPeriodException));
            }
        }

        public bool HasACurrentPayPeriodException
        {
            get => _hasACurrentPayPeriodException;
            set
            {
                _hasACurrentPayPeriodException = value;
                OnPropertyChanged(nameof(HasACurrentPayPeriodException));
            }
        }

        public int PreviousPayPeriodExceptionCount
        {
            get => _previousPayPeriodExceptionCount;
            set
            {
                _previousPayPeriodExceptionCount = value;
                OnPropertyChanged(nameof(PreviousPayPeriodExceptionCount));
            }
        }

        public int CurrentPayPeriodExceptionCount
        {
            get => _currentPayPeriodExceptionCount;
            set
            {
                _currentPayPeriodExceptionCount = value;
                OnPropertyChanged(nameof(CurrentPayPeriodExceptionCount));
            }
        }

        /// <summary>
        /// A public delegate property rather than an event, so assigning to it replaces any
        /// handlers already attached.
        /// </summary>
        public EventHandler DataLoaded { get; set; }

        /// <summary>
        /// The exception is ignored. The indicator is hidden on the main thread, and the summary
        /// and retry flags are set so the retry view shows.
        /// </summary>
        public void HandleError(Exception exc)
        {
            Device.BeginInvokeOnMainThread(() => {
                _activityIndicator?.HideActivityIndicator();
            });
            HasTimeCardSummary = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// HasTimeCardSummary and HasPunch are set on the calling thread before the main-thread
        /// work is posted. A null summary or null Periods sets IsNoDataFound and hides the
        /// indicator, leaving HasTimeCardSummary false.
        /// </summary>
        public void Initialize(TimeCardSummary data)
        {
            HasTimeCardSummary = false;
            HasPunch = Util.Instance.AccessPermissions.HasPunchPerform;
            Device.BeginInvokeOnMainThread(() =>
            {

                if (data == null || data.Periods == null)
                {
                    RefreshObj.IsNoDataFound = true;
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }

                RefreshObj.IsNoRecordsTextVisible = false;
                _timeCardSummary = data;
                // Null periods are skipped and types other than 2, 3 and 4 are ignored. If two
                // periods share a type, the later one overwrites the earlier.
                foreach (var item in _timeCardSummary.Periods)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Both ends use the "MMM dd, yyyy" pattern in the app language, so month
                    // abbreviations follow BrideLorMainApp.Language.
                    var periodDateString = $"{item.Start.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))} - {item.End.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language))}";
                    switch (item.Type)
                    {
                        case 2: //week
                            ThisWeekDetails = item;
                            ThisWeekDatesText = periodDateString;
                            break;
                        case 3: //this payperiod
                            ThisPayperiodDetails = item;
                            ThisPayperiodDatesText = periodDateString;
                            // Counts whole calendar days by comparing dates only. A period ending
                            // two days from today gives 2 and the "lblEndsInDaysFormat" text. A
                            // period already past gives a negative count and leaves
                            // ThisPeriodEndsInDays unchanged.
                            var endsInDays = (item.End.Date - DateTime.Now.Date).Days;
                            if (endsInDays == 0)
                            {
                                ThisPeriodEndsInDays = ResourceHandler.GetPropertyValue("lblEndsToday");
                            }
                            else if (endsInDays == 1)
                            {
                                ThisPeriodEndsInDays = ResourceHandler.GetPropertyValue("lblEndsIn1DayFormat");
                            }
                            else if (endsInDays > 1)
                            {
                                ThisPeriodEndsInDays = string.Format(ResourceHandler.GetPropertyValue("lblEndsInDaysFormat"), endsInDays);
                            }
                            // The critical exception count also sets the shared flag on
                            // Util.Instance, which outlives this view model.
                            CurrentPayPeriodExceptionCount = ThisPayperiodDetails.CriticalExceptionCount;
                            HasACurrentPayPeriodException = CurrentPayPeriodExceptionCount > 0;
                            Util.Instance.HasCurrentPayPeriodExceptions = HasACurrentPayPeriodException;
                            break;
                        case 4:
                            LastPayperiodDetails = item;
                            LastPayperiodDatesText = periodDateString;
                            PreviousPayPeriodExceptionCount = LastPayperiodDetails.CriticalExceptionCount;
                            HasAPreviousPayPeriodException = PreviousPayPeriodExceptionCount > 0;
                            Util.Instance.HasPreviousPayPeriodExceptions = HasAPreviousPayPeriodException;
                            break;
                    }
                }
                // Set even when no period matched a known type, so the summary view can show with
                // empty slots.
                HasTimeCardSummary = true;
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// The refresh flags are reset before the employee check. Without an employee it returns
        /// silently with the no-records text visible and no request made. A network error shows the
        /// app-wide network message without touching the flags; other errors go through
        /// HandleError.
        /// </summary>
        public void LoadData()
        {
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            if (!Util.Instance.SelectedClient.EmployeeUid.HasValue) return;
            try
            {
                var service = ServiceFactory.CreateManageTimeCardService();
                var employeeUid = Util.Instance.SelectedClient.EmployeeUid.Value;
                service
                .GetEmployeeTimeCardSummary(Util.Instance.SelectedClient.ClientId, employeeUid).Subscribe(new TimeCardSummaryLoader(this));
            }
            catch (AppNetworkError ane)
            {
                Logger.ReportException(ane);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                HandleError(e);
            }
        }

        /// <summary>
        /// Adapts the service's observable to the handler interface. OnCompleted does nothing, so
        /// completion without a value leaves the view in its loading state.
        /// </summary>
        private class TimeCardSummaryLoader : IObserver<TimeCardSummary>
        {
            private readonly IObservableDataHandler<TimeCardSummary> _handler;


            public TimeCardSummaryLoader(IObservableDataHandler<TimeCardSummary> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeCardSummary value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted()
            {
            }
        }
    }
}
