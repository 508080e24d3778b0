/*
 * Loads the punches for one work date into a bindable view model. LoadData subscribes to the time
 * card service's daily stream for the stored date. The nested TimeCardDetailsLoader forwards each
 * result to Initialize and any stream error to HandleError. Initialize copies the day's punches
 * into PunchesData on the main thread and raises DataLoaded, while RefreshObj and NoRecordsText
 * track the loading, empty and error states in between.
 */
using System;
using System.Collections.ObjectModel;
using BrideLor.Interfaces;
using BrideLor.Services.Factory;
using Xamarin.Forms;
// ReSharper disable ObjectCreationAsStatement
// ReSharper disable RedundantNameQualifier

namespace BrideLor.ViewModels.Time
{
    public class TimeCardDetailsViewModel : ViewModelBase, IObservableDataHandler<TimeCardDetails>
    {
        #region Fields
        private readonly IActivityIndicator _activityIndicator;
        private RefreshObject _refreshObj;
        private bool _hasTimeCardDetails;
        private string _noRecordsText;
        private string _workDate;
        private ObservableCollection<TimeCardDetails_Punch> _punchesData;
        private bool _hasPunch;
        /// <summary>
        /// Taken from the constructor argument, not from the loaded details, and no code here
        /// changes it after construction.
        /// </summary>
        private bool _hasAnException;
        #endregion

        #region Attributes
        /// <summary>
        /// Name of the Page.
        /// </summary>
        public string PageName => "TimeCardDetails";
        #endregion

        #region Properties
        /// <summary>
        /// Refresh Flag.
        /// </summary>
        public RefreshObject RefreshObj
        {
            get {return _refreshObj;}
            private set
            {
                _refreshObj = value;
                OnPropertyChanged("RefreshObj");
            }
        }

        /// <summary>
        /// HasTimeCardDetails Data flag.
        /// </summary>
        public bool HasTimeCardDetails
        {
            get { return _hasTimeCardDetails; }
            set
            {
                _hasTimeCardDetails = value;
                OnPropertyChanged("HasTimeCardDetails");
            }
        }

        /// <summary>
        /// No Records flag.
        /// </summary>
        public string NoRecordsText
        {
            get { return _noRecordsText; }
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged("NoRecordsText");
            }
        }

        /// <summary>
        /// Has Punch flag. Used to show Punch button if the user has permission to punch.
        /// </summary>
        public bool HasPunch
        {
            get { return _hasPunch; }
            set
            {
                _hasPunch = value;
                OnPropertyChanged("HasPunch");
            }
        }

        /// <summary>
        /// List of Punch info for the selected day.
        /// </summary>
        public ObservableCollection<TimeCardDetails_Punch> PunchesData
        {
            get { return _punchesData; }
            private set
            {
                _punchesData = value;
                OnPropertyChanged("PunchesData");
            }
        }

        /// <summary>
        /// Is there any exception for this date.
        /// </summary>
        public bool HasAnException
        {
            get { return _hasAnException; }
            set
            {
                _hasAnException = value;
                OnPropertyChanged("HasAnException");
            }
        }

        public TimeCardDetails TimeCardDetailsData { get; set; }

        /// <summary>
        /// Callback for Data loaded.
        /// </summary>
        public EventHandler DataLoaded { get; set; }
        #endregion

        /// <summary>
        /// workDate is stored as given and passed unchanged to the service, so it must already be
        /// in the form the service expects. The fields are assigned directly, so no change
        /// notification is raised for the exception flag at construction.
        /// </summary>
        public TimeCardDetailsViewModel(string workDate, bool hasException)
        {
            _workDate = workDate;
            _hasAnException = hasException;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            RefreshObj = new RefreshObject();
            RefreshObj.ErrorText = ResourceHandler.GetControlValue("lblTimeCardDetailsRefreshError");
        }
        /// <summary>
        /// Loads the data.
        /// </summary>
        public void LoadData()
        {
            // Enters the loading state: the loading message is visible and the refresh state is
            // cleared until Initialize or HandleError runs.
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingTimeCardDetails");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                // Throws before subscribing if no client is selected or its EmployeeUid is null;
                // the general catch then routes the failure to HandleError.
                ServiceFactory.CreateManageTimeCardService().GetEmployeeDailyTimeCard(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value, _workDate).Subscribe(
                new TimeCardDetailsLoader(this));
            }
            catch (AppNetworkError e)
            {
                // An AppNetworkError skips HandleError, so RefreshObj stays in the loading state
                // while the app-wide network error is shown.
                Logger.ReportException(e);
                BrideLorMainApp.DisplayNetworkError();
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                HandleError(e);
            }
        }

        #region IObservableDataHandler implementation
        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="exc">Exc.</param>
        public void HandleError(Exception exc)
        {
            // Called for stream errors and for failures in LoadData. Only the spinner hide is
            // queued to the main thread; the flags change on the calling thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _activityIndicator?.HideActivityIndicator();
            });
            HasTimeCardDetails = false;
            RefreshObj.IsNoRecordsTextVisible = false;
            RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Initializes the viewmodel with the specified data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void Initialize(TimeCardDetails data)
        {
            HasTimeCardDetails = false;
            // Read from the current permissions each time data arrives, and set even when the
            // result is null, so it follows permission changes between loads.
            HasPunch = Util.Instance.AccessPermissions.HasPunchPerform;
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null result leaves HasTimeCardDetails false and swaps the visible loading
                // message for the no-records message.
                if (data == null)
                {
                    NoRecordsText = ResourceHandler.GetPropertyValue("NoTimeCardDetailsRecords");
                    _activityIndicator?.HideActivityIndicator();
                    return;
                }
                RefreshObj.IsNoRecordsTextVisible = false;
                TimeCardDetailsData = data;
                // A new collection is built for each load, so the PunchesData notification rebinds
                // the list. data.Punches must not be null, because the ObservableCollection
                // constructor rejects a null sequence.
                PunchesData = new ObservableCollection<TimeCardDetails_Punch>(data.Punches);
                HasTimeCardDetails = true;
                DataLoaded?.Invoke(this, EventArgs.Empty);
            });
        }
        #endregion

        /// <summary>
        /// Observer adapter: values go to Initialize, errors go to HandleError, and completion is
        /// ignored.
        /// </summary>
        private class TimeCardDetailsLoader : IObserver<TimeCardDetails>
        {
            private readonly IObservableDataHandler<TimeCardDetails> _handler;
            public TimeCardDetailsLoader(IObservableDataHandler<TimeCardDetails> handler)
            {
                _handler = handler;
            }

            public void OnNext(TimeCardDetails value)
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
