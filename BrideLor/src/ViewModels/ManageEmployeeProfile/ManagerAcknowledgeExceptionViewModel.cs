/*
 * Backs a modal in which a manager acknowledges one time-card exception occurrence, optionally
 * choosing a reason code and adding a note. The constructor takes the occurrence from
 * ExceptionInfo. When the occurrence has reason-code associations, it loads the codes on a
 * background task through LoadReasonCodes, which sets the success and retry flags, fills
 * ReasonCodes and raises CanActOnException. AcknowledgeExceptionCommand checks the session and the
 * required reason code. AcknowledgeException then writes the reason, note, edit flag and client
 * onto the occurrence and sends it. The outcome reaches the page only through MessagingCenter
 * messages sent as "AcknowledgeExceptionModal".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.ViewModels.ManageEmployeeProfile
{
    class ManagerAcknowledgeExceptionViewModel : ViewModelBase, ITapLock
    {
        /// <summary>
        /// Resolved once from DependencyService; every show and hide call is posted to the main
        /// thread.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        private TimeCardExceptionOccurrence _selectedException;
        private string _managerNote;
        private ObservableCollection<ReasonCategory> _reasonCodes;
        private ReasonCategory _selectedReasonCode;
        private bool _areReasonCodesVisible;
        private bool _requiresReasonCodes;
        private Color _reasonCodeTextColor;
        private bool _isLoadReasonCodesSuccessful;
        private bool _showRetry;
        private string _selectedReasonCodeDisplay;
        /// <summary>
        /// Source of the selected occurrence and of the employee name shown in FullName.
        /// </summary>
        private readonly ExceptionInfo _exceptionInfo;

        /// <summary>
        /// State for the AcquireTapLock extension. All three commands share it, so a tap arriving
        /// while the lock is held is ignored.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        public TimeCardExceptionOccurrence SelectedException
        {
            get => _selectedException;
            set
            {
                _selectedException = value;
                OnPropertyChanged(nameof(SelectedException));
            }
        }

        /// <summary>
        /// Null names interpolate as empty strings, so FirstName "Ann" with a null LastName shows
        /// "Ann " with a trailing space.
        /// </summary>
        public string FullName => $"{_exceptionInfo.FirstName} {_exceptionInfo.LastName}";

        /// <summary>
        /// Setting a code also sets the display text to its Name; setting null clears the display
        /// text.
        /// </summary>
        public ReasonCategory SelectedReasonCode
        {
            get => _selectedReasonCode;
            set
            {
                _selectedReasonCode = value;
                OnPropertyChanged(nameof(SelectedReasonCode));
                SelectedReasonCodeDisplay = value?.Name;
            }
        }

        public string SelectedReasonCodeDisplay
        {
            get => _selectedReasonCodeDisplay;
            set
            {
                _selectedReasonCodeDisplay = value;
                OnPropertyChanged(nameof(SelectedReasonCodeDisplay));
            }
        }

        public ObservableCollection<ReasonCategory> ReasonCodes
        {
            get => _reasonCodes;
            set
            {
                _reasonCodes = value;
                OnPropertyChanged(nameof(ReasonCodes));
            }
        }

        public bool AreReasonCodesVisible
        {
            get => _areReasonCodesVisible;
            set
            {
                _areReasonCodesVisible = value;
                OnPropertyChanged(nameof(AreReasonCodesVisible));
            }
        }

        public string ManagerNote
        {
            get => _managerNote;
            set
            {
                _managerNote = value;
                OnPropertyChanged(nameof(ManagerNote));
            }
        }

        public bool RequiresReasonCodes
        {
            get => _requiresReasonCodes;
            set
            {
                _requiresReasonCodes = value;
                OnPropertyChanged(nameof(RequiresReasonCodes));
            }
        }

        public bool IsLoadReasonCodesSuccessful
        {
            get => _isLoadReasonCodesSuccessful;
            set
            {
                _isLoadReasonCodesSuccessful = value;
                OnPropertyChanged(nameof(IsLoadReasonCodesSuccessful));
            }
        }

        public Color ReasonCodeTextColor
        {
            get => _reasonCodeTextColor;
            set
            {
                _reasonCodeTextColor = value;
                OnPropertyChanged(nameof(ReasonCodeTextColor));
            }
        }

        /// <summary>
        /// When reason codes are not required this is always true. When they are required, it is
        /// true only if the last load succeeded and ReasonCodes holds at least one item. For
        /// example, required with three loaded codes gives true, and required with ReasonCodes
        /// still null gives false. It has no setter, so LoadReasonCodes raises its change
        /// notification explicitly.
        /// </summary>
        public bool CanActOnException
        {
            get
            {
                if (RequiresReasonCodes && (!RequiresReasonCodes || !IsLoadReasonCodesSuccessful || (ReasonCodes?.Count ?? 0) <= 0))
                    return false;

                return true;
            }
        }

        public bool ShowRetry
        {
            get => _showRetry;
            set
            {
                _showRetry = value;
                OnPropertyChanged(nameof(ShowRetry));
            }
        }

        /// <summary>
        /// Maps one gray hex color to orange, or in BlueReplacement to blue, for the view's color
        /// replacement; each read builds a new dictionary.
        /// </summary>
        public Dictionary<string, string> OrangeReplacement => new Dictionary<string, string>
        {
            { "#6A7280" , AppConstants.ColorOrange1.GetHexString() }
        };
        public Dictionary<string, string> BlueReplacement => new Dictionary<string, string>
        {
            { "#6A7280" , AppConstants.ColorBlue2.GetHexString() }
        };

        /// <summary>
        /// Expression-bodied, so each read of a command property creates a new Command; closing the
        /// modal is left to whoever subscribes to the "PopBack" message.
        /// </summary>
        public ICommand PopBackCommand => new Command(() =>
            {
                if (!this.AcquireTapLock()) return;
                MessagingCenter.Send("AcknowledgeExceptionModal", "PopBack");
            });

        /// <summary>
        /// Retries the reason-code load for the same occurrence, behind the shared tap lock.
        /// </summary>
        public ICommand TapToRefreshCommand => new Command(async () =>
        {
            if (!this.AcquireTapLock()) return;
            await LoadReasonCodes(SelectedException);
        });

        /// <summary>
        /// The order is tap lock, session check, reason-code check, then the request; each check
        /// that fails stops before the activity indicator is shown.
        /// </summary>
        public ICommand AcknowledgeExceptionCommand => new Command(async () =>
        {
            if (!this.AcquireTapLock()) return;
            if (!Util.Instance.HasValidSession(false))
                return;

            // Resets the label color first, so a red error state from an earlier failed attempt
            // clears on a new tap.
            ReasonCodeTextColor = AppConstants.ColorGray5;
            if (RequiresReasonCodes && SelectedReasonCode == null)
            {
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "ReasonCodeRequired", "AlertOk");
                ReasonCodeTextColor = AppConstants.ColorRed3;
                return;
            }

            Device.BeginInvokeOnMainThread(() => _activityIndicator.ShowActivityIndicator());
            var response = await AcknowledgeException(SelectedException);
            // Any non-success status ends the modal with "PopFail", including the 300 response
            // that AcknowledgeException returns when the call throws.
            MessagingCenter.Send("AcknowledgeExceptionModal", response.IsSuccessStatusCode ? "PopSuccess" : "PopFail");
            Device.BeginInvokeOnMainThread(() => _activityIndicator.HideActivityIndicator());
        });

        public ManagerAcknowledgeExceptionViewModel(ExceptionInfo exceptionInfo)
        {
            _exceptionInfo = exceptionInfo;
            SelectedException = _exceptionInfo.SelectedException;
            ReasonCodeTextColor = AppConstants.ColorGray5;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            // A positive association count means the user must pick a reason code before
            // acknowledging.
            RequiresReasonCodes = SelectedException.ReasonCodeAssociationCount > 0;
            ShowRetry = false;
            if (!RequiresReasonCodes)
                return;

            // The load is started on a background task and not awaited, so the constructor returns
            // before the reason codes arrive.
            Task.Run(async () =>
            {
                await LoadReasonCodes(SelectedException);
            });
        }

        /// <summary>
        /// A null occurrence returns with no change. A missing policy id marks the load
        /// unsuccessful without any request. A success status with an empty list, or a failure
        /// status, marks it unsuccessful and shows retry. An exception is logged and shows retry
        /// but leaves IsLoadReasonCodesSuccessful as it was.
        /// </summary>
        private async Task LoadReasonCodes(TimeCardExceptionOccurrence timeCardExceptionOccurrence)
        {
            if (timeCardExceptionOccurrence == null)
                return;

            var policyId = timeCardExceptionOccurrence.TimeCardExceptionPolicyId;
            if (!policyId.HasValue)
            {
                IsLoadReasonCodesSuccessful = false;
                return;
            }
            var exceptionId = timeCardExceptionOccurrence.TimeCardExceptionId;

            List<ReasonCategory> reasonCodes = new List<ReasonCategory>();
            Device.BeginInvokeOnMainThread(() => _activityIndicator.ShowActivityIndicator());
            try
            {
                var response = await ServiceFactory.CreateManageTimeCardService()
                    .GetReasonCodesForException(Util.Instance.SelectedClient.ClientId, policyId, exceptionId);
                if (response.IsSuccessStatusCode)
                {
                    IsLoadReasonCodesSuccessful = true;
                    var responseBody = await response.Content.ReadAsStringAsync();
                    // A null deserialization result becomes an empty list, so the Count checks
                    // below always have a list to work with.
                    reasonCodes = JsonConvert.DeserializeObject<List<ReasonCategory>>(responseBody) ?? new List<ReasonCategory>();
                    if (reasonCodes.Count == 0)
                    {
                        IsLoadReasonCodesSuccessful = false;
                        ShowRetry = true;
                    }
                }
                else
                {
                    IsLoadReasonCodesSuccessful = false;
                    ShowRetry = true;
                }
            }
            catch (Exception exc)
            {
                Logger.ReportException(exc);
                ShowRetry = true;
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() => _activityIndicator.HideActivityIndicator());
            }

            // Only a non-empty result replaces ReasonCodes, shows the picker and sets the
            // "SelectOne" prompt; after a failed load, any earlier codes stay in place.
            if (reasonCodes.Count > 0)
            {
                AreReasonCodesVisible = true;
                ReasonCodes = new ObservableCollection<ReasonCategory>(reasonCodes);
                SelectedReasonCodeDisplay = ResourceHandler.GetControlValue("SelectOne");
            }
            // Raised by hand because CanActOnException is computed from other properties and has
            // no setter of its own.
            OnPropertyChanged(nameof(CanActOnException));
            
            // Passes the backing fields as they stand after this load, together with the list
            // returned by this call.
            LogAnomalies(_requiresReasonCodes, _isLoadReasonCodesSuccessful, reasonCodes, policyId);
        }

        /// <summary>
        /// Sends a tracking event when reason codes are required, the load is marked successful and
        /// the returned list is empty, attaching the serialized occurrence.
        /// </summary>
        private void LogAnomalies(bool requiresReasonCodes, bool isLoadReasonCodesSuccessful,
            IReadOnlyCollection<ReasonCategory> reasonCodes, Guid? policyId)
        {
            if (!policyId.HasValue)
            {
                var dic = new Dictionary<string, string>
                {
                    {"Description", "PolicyId should not be null"},
                    {"SelectionExceptionPayload", JsonConvert.SerializeObject(SelectedException)}
                };
            }

            if (requiresReasonCodes && isLoadReasonCodesSuccessful && reasonCodes.Count == 0)
            {
                var dict = new Dictionary<string, string>
                {
                    { "Description", "ExceptionOccurance (app class) says ReasonCodes are required, but none were returned from the API call"},
                    { "SelectionExceptionPayload", JsonConvert.SerializeObject(SelectedException) }
                };
                Logger.TrackEvent("[Acknowledge Exception]", dict);
            }
        }

        /// <summary>
        /// Mutates the shared SelectedException in place. ReasonCategoryId is cleared first, so a
        /// code from an earlier attempt is not carried over when none is selected now. The reason
        /// Id string is converted with new Guid.
        /// </summary>
        private async Task<HttpResponseMessage> AcknowledgeException(TimeCardExceptionOccurrence selectedException)
        {
            SelectedException.ReasonCategoryId = null;
            if (SelectedReasonCode != null)
            {
                SelectedException.ReasonCategoryId = new Guid(SelectedReasonCode.Id);
            }
            SelectedException.Note = ManagerNote;
            SelectedException.IsEdited = true;
            SelectedException.ClientId = Util.Instance.SelectedClient.ClientId;
            try
            {
                return await ServiceFactory.CreateManageTimeCardService().AcknowledgeException(Util.Instance.SelectedClient.ClientId, SelectedException);
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                // Turns any exception into a 300 response, which is not a success status, so the
                // command reports "PopFail" instead of throwing.
                return new HttpResponseMessage {StatusCode = System.Net.HttpStatusCode.MultipleChoices};
            }
            finally
            {
                // Hides the indicator the command showed; this runs whether the call returned or
                // threw.
                Device.BeginInvokeOnMainThread(() => _activityIndicator.HideActivityIndicator());
            }
        }
    }
}
