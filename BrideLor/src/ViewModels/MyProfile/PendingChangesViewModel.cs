/*
 * Shows the signed-in employee's pending profile changes for one checkpoint instance and lets the
 * employee cancel them. The constructor records in PendingInfoDeciderModel which sections a cancel
 * covers, sets up the refresh state and starts LoadPendingChangesData. That method subscribes the
 * nested PendingChangesLoader to GetPendingChanges, and the loader forwards results to Initialize
 * or HandleError through IObservableDataHandler. CancelCommand asks for confirmation, then calls
 * CancelCheckpointInstance. Only an OK response with a non-blank body marks the cancel as done and
 * raises DataUpdated.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services;
using BrideLor.Services.Factory;
using BrideLor.Views.MyProfile;
using Xamarin.Forms;

namespace BrideLor.ViewModels.MyProfile
{
    public class PendingChangesViewModel : ViewModelBase, ITapLock, IObservableDataHandler<CheckpointStateModel>
    {
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// Created again on each call to LoadPendingChangesData.
        /// </summary>
        IEmployeeProfileService employeeProfilePrivateApi;
        /// <summary>
        /// Public backing field for CheckpointStateData; writing it directly skips the change
        /// notification that the property raises.
        /// </summary>
        public CheckpointStateModel _checkpointStateData;
        private Guid _checkpointInstanceUid;
        /// <summary>
        /// Holds the cancel-section flags from the constructor and the cancel result; its property
        /// setter raises no change notification.
        /// </summary>
        private PendingInfoDeciderModel _pendingInfoDeciderModel;
        private RefreshObject _refreshObj;
        public RefreshObject RefreshObj
        {
            get => _refreshObj;
            private set
            {
                _refreshObj = value;
                OnPropertyChanged(nameof(RefreshObj));
            }
        }
        private string _noRecordsText;
        public string NoRecordsText
        {
            get => _noRecordsText;
            private set
            {
                _noRecordsText = value;
                OnPropertyChanged(nameof(NoRecordsText));
            }
        }

        private bool _hasPendingChangesData;
        public bool HasPendingChangesData
        {
            get => _hasPendingChangesData;
            set
            {
                _hasPendingChangesData = value;
                OnPropertyChanged(nameof(HasPendingChangesData));
            }
        }

        public CheckpointStateModel CheckpointStateData
        {
            get => _checkpointStateData;
            set
            {
                _checkpointStateData = value;
                OnPropertyChanged(nameof(CheckpointStateData));
            }
        }

        public PendingInfoDeciderModel PendingInfoDeciderModel
        {
            get => _pendingInfoDeciderModel;
            set
            {
                _pendingInfoDeciderModel = value;
            }
        }

        public ICommand CancelCommand { get; private set; }

        public PendingChangesViewModel(bool cancelPersonalInfo, bool cancelContactInfo, Guid checkpointInstanceUid)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            CancelCommand = new Command(CancelPendingChanges);

            _pendingInfoDeciderModel = new PendingInfoDeciderModel()
            {
                CancelContactInfo = cancelContactInfo,
                CancelPersonalInfo = cancelPersonalInfo
            };
            _checkpointInstanceUid = checkpointInstanceUid;
            // Starts with the error text loaded and both flags false; LoadPendingChangesData
            // switches it to the loading state straight away.
            RefreshObj = new RefreshObject
            {
                ErrorText = ResourceHandler.GetControlValue("lblPendingChangesRefreshError"),
                IsNoRecordsTextVisible = false,
                DataRefresh = false
            };

            LoadPendingChangesData();
        }

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// Shows the loading text, then subscribes the loader. The catch blocks only see errors
        /// thrown while creating the service or subscribing; errors raised later by the observable
        /// reach HandleError through OnError. The tracking event in finally is sent on every call.
        /// </summary>
        public void LoadPendingChangesData()
        {
            NoRecordsText = ResourceHandler.GetPropertyValue("LoadingPendingChanges");
            RefreshObj.DataRefresh = false;
            RefreshObj.IsNoRecordsTextVisible = true;
            try
            {
                employeeProfilePrivateApi = ServiceFactory.CreateEmployeeProfileService();
                // EmployeeUid.Value throws if the selected client has no employee uid, and the
                // general catch then routes that to HandleError.
                employeeProfilePrivateApi.GetPendingChanges(Util.Instance.SelectedClient.ClientId.ToString(),Util.Instance.SelectedClient.EmployeeUid.Value.ToString(), _checkpointInstanceUid).Subscribe(new PendingChangesLoader(this));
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
            finally
            {
                Logger.TrackEvent($"User Accessed Pending Changes");
            }
        }

        /// <summary>
        /// Hides the data and turns on the refresh state; the exception argument is not read.
        /// </summary>
        public void HandleError(Exception exc)
        {
                HasPendingChangesData = false;
                RefreshObj.IsNoRecordsTextVisible = false;
                RefreshObj.DataRefresh = true;
        }

        /// <summary>
        /// Null data only changes the text to the "no records" message. Otherwise it assigns Index
        /// values in enumeration order, so three items get 0, 1 and 2, then stores the data and
        /// sets HasPendingChangesData.
        /// </summary>
        public void Initialize(CheckpointStateModel data)
        {
            if (data != null)
            {
                RefreshObj.IsNoRecordsTextVisible = false;
                var i = 0;
                // The counter i lives outside the lambda, so each call of the lambda takes the
                // next number.
                data.PendingData.ToList().ForEach(e => e.Index = i++);
                CheckpointStateData = data;
                HasPendingChangesData = true;
            }
            else
                NoRecordsText = ResourceHandler.GetPropertyValue("NoPendingChangesRecords");
        }

        /// <summary>
        /// The session check comes before the tap lock, so an invalid session returns without
        /// taking the lock.
        /// </summary>
        private void CancelPendingChanges()
        {
            if (!Util.Instance.HasValidSession(false))
                return;

            if (!this.AcquireTapLock())
                return;

            AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("lblCancelInfoTitle"),
                    ResourceHandler.GetPropertyValue("lblCancelInfoMessage"),
                    ResourceHandler.GetPropertyValue("AlertYes"),
                    ResourceHandler.GetPropertyValue("AlertNo"),
                    async (bool yes) =>
                    {
                        // Only a "yes" answer runs the request, and the finally block is inside
                        // that branch, so the tracking event is sent only after a confirmed
                        // cancel.
                        if (yes)
                            try
                            {
                                Device.BeginInvokeOnMainThread(() => _activityIndicator?.ShowActivityIndicator());
                                HttpResponseMessage response =
                                    await ServiceFactory.CreateEmployeeProfileService().CancelCheckpointInstance(Util.Instance.SelectedClient.ClientId.ToString(), Util.Instance.SelectedClient.EmployeeUid.ToString(), _checkpointInstanceUid);
                                // A non-OK status and an OK response with a blank body both show
                                // the same unknown-error alert and hide the indicator.
                                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                                {
                                    var responseContent = await response.Content.ReadAsStringAsync();
                                    if (!string.IsNullOrWhiteSpace(responseContent))
                                    {
                                        _pendingInfoDeciderModel.CancelCheckpointInstanceResult = true;
                                        // Raised with a null sender and empty args; it is the only
                                        // signal that the cancel succeeded.
                                        DataUpdated?.Invoke(null, EventArgs.Empty);
                                    }
                                    else
                                    {
                                        AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                                        Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                                    }
                                }
                                else
                                {
                                    AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                                    Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                                }
                            }
                            catch (AppNetworkError exc)
                            {
                                Logger.ReportException(exc);
                                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                                BrideLorMainApp.DisplayNetworkError();
                            }
                            catch (Exception exc)
                            {
                                Logger.ReportException(exc);
                                Device.BeginInvokeOnMainThread(() => _activityIndicator?.HideActivityIndicator());
                                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
                            }
                            finally
                            {
                                Logger.TrackEvent($"User canceled workflow From My Profile");
                            }
                    });
        }

        /// <summary>
        /// Raised after a successful cancel. It is public and settable, so assigning it replaces
        /// any earlier handler.
        /// </summary>
        public EventHandler DataUpdated { get; set; }

        /// <summary>
        /// Adapts an IObservableDataHandler to IObserver&lt;CheckpointStateModel&gt;: OnNext goes
        /// to Initialize, OnError goes to HandleError, and OnCompleted does nothing.
        /// </summary>
        class PendingChangesLoader : IObserver<CheckpointStateModel>
        {
            private readonly IObservableDataHandler<CheckpointStateModel> _handler;

            public PendingChangesLoader(IObservableDataHandler<CheckpointStateModel> handler)
            {
                _handler = handler;
            }

            public void OnNext(CheckpointStateModel value)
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
