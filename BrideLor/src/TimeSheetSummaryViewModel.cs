/*
 * Backs the time sheet summary screen. It formats the current and previous pay period date ranges
 * and a days-left label, and it switches between loading, no-records and refresh states. LoadData
 * sets the loading state, then subscribes a nested observer to the time sheet service for the
 * selected client and employee. That observer routes a result to Initialize and a failure to
 * HandleError. Initialize works on the main thread: it either shows the no-records text or
 * populates the fields and raises DataLoaded.
 */
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public class TimeSheetSummaryViewModel : ViewModelBase, IObservableDataHandler<TimeSheetSummaries>
    {
        /// <summary>
        /// Gives an abbreviated month, a two-digit day and a four-digit year, with month names
        /// taken from the culture of BrideLorMainApp.Language.
        /// </summary>
        private const string DATEFORMAT = "MMM dd, yyyy";
        private readonly IActivityIndicator _activityIndicator;
        private TimeSheetSummaries _timeSheetSummaries;
        private RefreshObject _refreshObj;
        private string _thisPeriodEndsInDays;
        private string _thisPayperiodDatesText;
        private string _lastPayperiodDatesText;
        private string _noRecordsText;
        private bool _hasTimesheetSummaryData;

        /// <summary>
        /// Raised by Initialize, on the main thread, only after a non-null result has been
        /// populated.
        /// </summary>
        public EventHandler DataLoaded { get; set; }

        public TimeSheetSummaries TimeSheetSummaries
        {
            get => _timeSheetSummaries;
            set
            {
                _timeSheetSummaries = value;
                OnPropertyChanged("TimeSheetSummaries");
            }
        }

        public string ThisPeriodEndsInDays
        {
            get => _thisPeriodEndsInDays;
            set
            {
                _thisPeriodEndsInDays = value;
                OnPropertyChanged("ThisPeriodEndsInDays");
            }
        }

        public string ThisPayperiodDatesText
        {
            get => _thisPayperiodDatesText;
            set
            {
                _thisPayperiodDatesText = value;
                OnPropertyChanged("ThisPayperiodDatesText");
            }
        }

        public string LastPayperiodDatesText
        {
            get => _lastPayperiodDatesText;
            set
            {
                _lastPayperiodDatesText = value;
                OnPropertyChanged("LastPayperiodDatesText");
            }
        }

        public bool HasTimesheetSummaryData
        {
            get => _hasTimesheetSummaryData;
            set
            {
                _hasTimesheetSummaryData = value;
                OnPropertyChanged("HasTimesheetSummaryData");
            }
        }

        public RefreshObject RefreshObj
        {
            get { return _refreshObj; }
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }

        public TimeSheetSummaryViewModel(TimeSheetSummaries timeSheetSummaries)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("lblTimeSheetSummaryRefreshError")
            };
            // PopulateTimeSheetSummaryData dereferences CurrentTimeSheetSummary, so the
            // constructor throws if its argument, or that argument's current summary, is null.
            PopulateTimeSheetSummaryData(timeSheetSummaries);

        }

        public void LoadData()
        {
            HasTimesheetSummaryData = false;
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeSheetSummary");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            // Only exceptions thrown while the request is built or subscribed are caught here;
            // failures delivered later arrive through the observer's OnError.
            try
            {
                // If the selected client has no EmployeeUid, .Value throws
                // InvalidOperationException, which the general catch below sends to HandleError.
                ServiceFactory.CreateTimeSheetService().GetEmployeeTimeSheetSummary(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, DateTimeHelper.Get_enUS_DateString(DateTime.Now)).Subscribe(new TimeSheetSummaryLoader(this));
            }
            catch (AppNetworkError appNetworkError)
            {
                // A network error only shows the app-wide message, so the loading state set above
                // stays in place.
                Logger.ReportException(appNetworkError);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                HandleError(exc);
            }
        }

        public void Initialize(TimeSheetSummaries timeSheetSummaries)
        {
            // This is set before the dispatch so the data area hides at once, while the rest runs
            // later on the main thread.
            HasTimesheetSummaryData = false;
            Device.BeginInvokeOnMainThread(() => {
                // On a null result the loading text is replaced and the indicator is hidden;
                // HasTimesheetSummaryData stays false and DataLoaded is not raised.
                if (timeSheetSummaries == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeSheetSummaryRecords");
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }

                RefreshObj.IsNoRecordsTextVisible = false;
                // PopulateTimeSheetSummaryData replaces this value right away, and each of the two
                // assignments raises a change notification.
                this.TimeSheetSummaries = new TimeSheetSummaries();
                PopulateTimeSheetSummaryData(timeSheetSummaries);
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        private void PopulateTimeSheetSummaryData(TimeSheetSummaries timeSheetSummaries)
        {
            this.TimeSheetSummaries = timeSheetSummaries;

            ThisPayperiodDatesText = $"{timeSheetSummaries.CurrentTimeSheetSummary.StartDate.ToString(DATEFORMAT, new System.Globalization.CultureInfo(BrideLorMainApp.Language))} - {timeSheetSummaries.CurrentTimeSheetSummary.EndDate.ToString(DATEFORMAT, new System.Globalization.CultureInfo(BrideLorMainApp.Language))}";
            // A missing previous period yields an empty string here instead of an exception.
            LastPayperiodDatesText = timeSheetSummaries.PreviousTimeSheetSummary == null ? string.Empty : $"{timeSheetSummaries.PreviousTimeSheetSummary.StartDate.ToString(DATEFORMAT, new System.Globalization.CultureInfo(BrideLorMainApp.Language))} - {timeSheetSummaries.PreviousTimeSheetSummary.EndDate.ToString(DATEFORMAT, new System.Globalization.CultureInfo(BrideLorMainApp.Language))}";

            // Both sides use .Date, so the time of day is ignored. For example, an end date three
            // days after today gives daysLeft 3 and the formatted plural label. A negative value
            // matches no branch, so ThisPeriodEndsInDays keeps whatever text it held before.
            var daysLeft = (timeSheetSummaries.CurrentTimeSheetSummary.EndDate.Date - DateTime.Now.Date).Days;
            if (daysLeft == 0)
            {
                ThisPeriodEndsInDays = ResourceHandler.GetPropertyValue("lblEndsToday");
            }
            else if (daysLeft == 1)
            {
                ThisPeriodEndsInDays = ResourceHandler.GetPropertyValue("lblEndsIn1DayFormat");
            }
            else if (daysLeft > 1)
            {
                ThisPeriodEndsInDays = string.Format(ResourceHandler.GetPropertyValue("lblEndsInDaysFormat"), daysLeft);
            }

            // This is set last, so the data area becomes visible only after every text above is in
            // place.
            HasTimesheetSummaryData = true;
        }

        public void HandleError(Exception exc)
        {
            // Only hiding the indicator is dispatched to the main thread; the state changes below
            // run at once on the calling thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasTimesheetSummaryData = false;
            // Switches to refresh mode: the no-records text is hidden and DataRefresh is on,
            // leaving RefreshObj's ErrorText for the view to show.
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// This observer holds the handler interface rather than the view model type. Because
        /// OnCompleted does nothing, a stream that completes without a value leaves the loading
        /// text showing.
        /// </summary>
        private class TimeSheetSummaryLoader : IObserver<TimeSheetSummaries>
        {
            private readonly IObservableDataHandler<TimeSheetSummaries> _handler;

            public TimeSheetSummaryLoader(IObservableDataHandler<TimeSheetSummaries> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeSheetSummaries value)
            {
                _handler.Initialize(value);
            }

            public void OnError(Exception error)
            {
                _handler.HandleError(error);
            }

            public void OnCompleted() { }
        }
    }
}
