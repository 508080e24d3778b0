/*
 * Shows a manager one employee's time card for the current and previous pay periods and turns the
 * view model's events and the page's taps into navigation. The constructor builds the view model
 * from the given time card info, binds it and subscribes to its four events. Each navigating
 * handler first checks for a valid session and then for the tap lock, returning early if either
 * fails. The handlers read both periods from the view model's TimeCardPayPeriodDetails and copy
 * the employee's name and id into the info objects passed to the next page. Approval goes from the
 * confirmation popup to the view model's PostTimeCardApproval, and HandlePostTimeCardApproval
 * updates the previous period's state.
 */
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Views;
using BrideLor.Views.ManageEmployeeProfile;
using BrideLor.Views.ManagerDashboard;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class ManageEmployeeTimeCardView : ContentView, ITapLock
    {
        #region Fields

        /// <summary>
        /// Also the BindingContext; kept here to read both pay periods and to call
        /// PostTimeCardApproval.
        /// </summary>
        private ManageEmployeeTimeCardViewModel _vm;
        /// <summary>
        /// Source of the first name, last name and employee id copied into every info object built
        /// below.
        /// </summary>
        private readonly TimeCardInfo _timeCardInfo;
        /// <summary>
        /// Resolved through DependencyService and possibly null, so every use goes through the
        /// null-conditional operator.
        /// </summary>
        private IActivityIndicator _activityIndicator;

        #endregion

        /// <summary>
        /// Required by ITapLock; the handlers return early when AcquireTapLock on this view returns
        /// false.
        /// </summary>
        public TapLockVars TapLockVars { get; set; }

        #region Constructor

        public ManageEmployeeTimeCardView(TimeCardInfo timeCardInfo)
        {
            InitializeComponent();
            UseCodeTemplates();

            _timeCardInfo = timeCardInfo;
            BindingContext = _vm = new ManageEmployeeTimeCardViewModel(timeCardInfo);
            _activityIndicator = DependencyService.Get<IActivityIndicator>();

            // The view model raises these events; the private handlers below open the matching
            // page for the selected item.
            _vm.ShowMissedPunchRequestPopup += ShowMissedPunchRequestPopup;
            _vm.ShowAcknowledgeExceptionPopup += ShowAcknowledgeExceptionPopup;
            _vm.HandlePostTimeCardApproval += HandlePostTimeCardApproval;
            _vm.ShowManageTimeoffRequestDetails += ShowManageTimeOffRequestDetails;
        }

        #endregion


        #region Private methods

        private void ShowMissedPunchRequestPopup(object sender, PunchData selectedPunch)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            // Checked after the session, so no tap lock is taken when the session is invalid.
            if (!this.AcquireTapLock())
            {
                return;
            }

            Logger.TrackEvent("User Accessed Missed Punch Request");

            var missedPunchRequestInfo = new MissedPunchRequestInfo
            {
                FirstName = _timeCardInfo.FirstName,
                LastName = _timeCardInfo.LastName,
                EmployeeUid = _timeCardInfo.EmployeeUid,
                SelectedPunch = selectedPunch
            };

            // Not awaited; the handler returns while the modal page is still being pushed.
            Navigation.PushModalAsync(new ManagerHandleMissedPunchRequestView(missedPunchRequestInfo));
        }

        private void ShowAcknowledgeExceptionPopup(object sender, TimeCardExceptionOccurrence selectedException)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            if (!this.AcquireTapLock())
            {
                return;
            }

            // Strict comparison: if the previous period ends on the 14th, an exception on the 15th
            // is in the current period and one on the 14th is in the previous.
            bool currentPayPeriod = selectedException.Date > _vm.TimeCardPayPeriodDetails.PreviousPayPeriod.EndDate;
            PayPeriodReviewData selectedPayPeriod = currentPayPeriod ? _vm.TimeCardPayPeriodDetails.CurrentPayPeriod : _vm.TimeCardPayPeriodDetails.PreviousPayPeriod;

            // Case-insensitive match, so "Missed Punch" also takes this branch. It opens that
            // day's details page instead of the acknowledge popup.
            if (selectedException.Exception.ToLower() == "missed punch")
            {
                Logger.TrackEvent("User Accessed Missed Punch");

                var newTimeCardDayInfo = new TimeCardDayInfo(_timeCardInfo);
                newTimeCardDayInfo.IsCurrentPayPeriod = currentPayPeriod;
                newTimeCardDayInfo.PayPeriodReviewData = selectedPayPeriod;
                newTimeCardDayInfo.WorkDate = selectedException.Date;

                Navigation.PushAsync(new EmployeeTimeCardDailyDetailsView(newTimeCardDayInfo));

                return;
            }

            Logger.TrackEvent("User Accessed Acknowledge Exception");

            // Writes the period bounds onto the exception object itself before it reaches the
            // acknowledge view.
            selectedException.PayPeriodStartDate = selectedPayPeriod.StartDate;
            selectedException.PayPeriodEndDate = selectedPayPeriod.EndDate;

            ExceptionInfo exceptionInfo = new ExceptionInfo
            {
                FirstName = _timeCardInfo.FirstName,
                LastName = _timeCardInfo.LastName,
                EmployeeUid = _timeCardInfo.EmployeeUid,
                SelectedException = selectedException
            };

            Navigation.PushModalAsync(new ManagerAcknowledgeExceptionView(exceptionInfo));
        }

        /// <summary>
        /// Public, and args defaults to null, so it can be called directly as well as through the
        /// view model's event. It does nothing until the approve button exists.
        /// </summary>
        public void HandlePostTimeCardApproval(object sender, EventArgs args = null)
        {
            if (PreviousApproveThisTimeCard is null)
            {
                return;
            }

            // Gives the approve button the disabled style at font size 14.
            this.PreviousApproveThisTimeCard.Style = DeviceStyles.GetStyle_DisabledButton(
                AppConstants.Font14, 50);

            this._vm.TimeCardPayPeriodDetails.PreviousPayPeriod.TimeCardNeedsApporval = false; //hide button
            this._vm.TimeCardPayPeriodDetails.PreviousPayPeriod.TimeCardPostApprovalResponse = _vm.TimeCardApprovalPostDetailsData; //set text
            _vm.TimeCardPayPeriodDetails = _vm.TimeCardPayPeriodDetails; // the page reads the changed period again
        }

        async private void ShowPreviousTimeCard(object sender, EventArgs e)
        {
            await NavigateToTimeCardView(false);
        }

        async private void ShowCurrentTimeCard(object sender, EventArgs e)
        {
            await NavigateToTimeCardView(true);
        }

        /// <summary>
        /// Shared by both period buttons; currentPayPeriod chooses which period's data the next
        /// page receives.
        /// </summary>
        private async Task NavigateToTimeCardView(bool currentPayPeriod)
        {
            if (!Util.Instance.HasValidSession())
            {
                return;
            }

            if (!this.AcquireTapLock())
            {
                return;
            }

            BrideLorMainApp.DisplayNetworkError();

            TimeCardInfo newTimeCardInfo = new TimeCardInfo
            {
                FirstName = _timeCardInfo.FirstName,
                LastName = _timeCardInfo.LastName,
                EmployeeUid = _timeCardInfo.EmployeeUid,
                IsCurrentPayPeriod = currentPayPeriod
            };

            if (currentPayPeriod)
            {
                newTimeCardInfo.PayPeriodReviewData = _vm.TimeCardPayPeriodDetails.CurrentPayPeriod;
                // Both shared lists on Util.Instance are replaced with the chosen period's
                // exceptions and missed punches before the page is pushed.
                Util.Instance.EmployeeTimeCardExceptions = _vm.TimeCardPayPeriodDetails.CurrentPayPeriod.ExceptionDetails;
                Util.Instance.EmployeeMissedPunchRequests = _vm.TimeCardPayPeriodDetails.CurrentPayPeriod.MissedPunches;
            }
            else
            {
                newTimeCardInfo.PayPeriodReviewData = _vm.TimeCardPayPeriodDetails.PreviousPayPeriod;
                Util.Instance.EmployeeTimeCardExceptions = _vm.TimeCardPayPeriodDetails.PreviousPayPeriod.ExceptionDetails;
                Util.Instance.EmployeeMissedPunchRequests = _vm.TimeCardPayPeriodDetails.PreviousPayPeriod.MissedPunches;
            }

            // Cleared just before navigating to the period page.
            Util.Instance.RefreshManagerTimeCard = false;

            // Pushed without animation. The page gets a TimeCardInfo holding the same employee
            // fields and period as the one built above.
            await Navigation.PushAsync(new EmployeePayPeriodTimeCardView(new TimeCardInfo
            {
                EmployeeUid = _timeCardInfo.EmployeeUid,
                FirstName = _timeCardInfo.FirstName,
                LastName = _timeCardInfo.LastName,
                IsCurrentPayPeriod = currentPayPeriod,
                PayPeriodReviewData = currentPayPeriod ? _vm.TimeCardPayPeriodDetails.CurrentPayPeriod : _vm.TimeCardPayPeriodDetails.PreviousPayPeriod
            }), false);
        }

        /// <summary>
        /// Opens only when approval is enabled for the previous period and the approval text is not
        /// blank; otherwise the tap does nothing.
        /// </summary>
        private void DisplayConfirmationPopup(object sender, EventArgs e)
        {
            if (_vm.TimeCardPayPeriodDetails.PreviousPayPeriod.IsTimeCardApprovalEnabled &&
                !string.IsNullOrWhiteSpace(_vm.ApprovalVerbiage))
            {
                AlertsHelper.DisplayQuestion(ResourceHandler.GetPropertyValue("lblApproveTimeCard"),
                    _vm.ApprovalVerbiage,
                    ResourceHandler.GetPropertyValue("lblApprove"),
                    ResourceHandler.GetPropertyValue("lblCancel"),
                    async (yes) =>
                    {
                        // Cancel does nothing; only a yes answer posts the approval.
                        if (yes)
                        {
                            await _vm.PostTimeCardApproval();
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// Any exception in an async void method would not reach a caller, so everything is caught
        /// here and turned into a log entry and an alert.
        /// </summary>
        private async void ShowManageTimeOffRequestDetails(object sender, ManageTimeOffRequest timeOffRequest)
        {
            try
            {
                if (!Util.Instance.HasValidSession())
                {
                    return;
                }

                if (!this.AcquireTapLock())
                {
                    return;
                }

                // Shown only after both checks pass, so the early returns leave nothing to hide.
                _activityIndicator?.ShowActivityIndicator();

                var timeOffDetailsView = new ManageTimeOffDetailsView(timeOffRequest);
                // The indicator is hidden once the push finishes; each catch hides it as well, so
                // a failure doesn't leave it on screen.
                await Navigation.PushAsync(timeOffDetailsView, false);
                _activityIndicator?.HideActivityIndicator();
            }
            catch (AppNetworkError networkError)
            {
                Logger.ReportException(networkError);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "ManageTimeOffDetailsError", "AlertOk");
            }
            finally
            {
                // Runs on every exit, including the early returns for an invalid session or a held
                // tap lock, so this event is logged even when no page opened.
                Logger.TrackEvent("User Viewed Manage TimeOff Details");
            }
        }
        #endregion
    }
}
