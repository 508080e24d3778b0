/*
 * Shows one time-off request's details on a page and lets the user withdraw it while it is
 * pending. The constructor stores the given view model and its request id, then fills localized
 * labels, styles and one date row per requested day, and wires taps on the cancel area and the
 * remove label. Confirming removal calls the time-off service's delete; the status code then picks
 * the outcome. On success it marks the calendar dirty, broadcasts a refresh message carrying the
 * id, closes the page and shows a toast; otherwise it closes the page and shows an alert.
 */
using System;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.TimeOff;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeOffDetailsTOD : ContentPage
    {
        private readonly IActivityIndicator _activityIndicator;
        private readonly IToast _toastInterface;
        public TimeOffDetailsViewModel _timeOffRequestDetails;
        public string _timeOffRequestId;

        /// <summary>
        /// InitializeComponent must run before LoadUIControls, which uses the named controls, and
        /// details must be non-null because it is read at once.
        /// </summary>
        public TimeOffDetailsTOD(TimeOffDetailsViewModel details)
        {
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            _toastInterface = DependencyService.Get<IToast>();
            InitializeComponent();

            _timeOffRequestDetails = details;
            _timeOffRequestId = details.TimeOffRequestId;

            LoadUIControls();
            TapGestureRecognizer cancelRecognizer = new TapGestureRecognizer();
            cancelRecognizer.Tapped += ClosePage;
            CancelTouchArea.GestureRecognizers.Add(cancelRecognizer);
        }

        /// <summary>
        /// The default arguments let this serve as a Tapped handler and be called with no
        /// arguments; the bool from OnBackButtonPressed is ignored.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        private void LoadUIControls()
        {
            lblStatus.Text = ResourceHandler.GetControlValue("lblPTOStatus");
            lblPTODates.Text = ResourceHandler.GetControlValue("lblPTODates");
            lblPolicy.Text = ResourceHandler.GetControlValue("lblPTOPolicy");
            lblTotalHours.Text = ResourceHandler.GetControlValue("lblPTOTotalHours");

            lblStatus.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
            lblStatusData.Style = DeviceStyles.GetStyle_TimeOffDetailsDataLabel();
            lblPTODates.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
            lblPolicy.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
            lblPolicyName.Style = DeviceStyles.GetStyle_TimeOffDetailsDataLabel();
            lblTotalHours.Style = DeviceStyles.GetStyle_TimeOffDetailsLabel();
            lblTotalHoursData.Style = DeviceStyles.GetStyle_TimeOffDetailsDataLabel();

            // A range gets one row per day, inclusive of both ends, so the 3rd to the 5th gives
            // three rows, each given the same HoursTaken value; an end before the start adds no
            // rows.
            if (_timeOffRequestDetails.TimeOffDate != _timeOffRequestDetails.TimeOffToDate)
            {
                for (var day = _timeOffRequestDetails.TimeOffDate; day <= _timeOffRequestDetails.TimeOffToDate; day = day.AddDays(1))
                {
                    // The int cast drops any fraction of HoursTaken, so 7.5 shows as 7.
                    var datesSelectedView = new TimeOffDateAndTime(day, (int)_timeOffRequestDetails.HoursTaken, 0, true)
                    {
                        HorizontalOptions = LayoutOptions.EndAndExpand
                    };
                    slPTODates.Children.Add(datesSelectedView);
                }
            }
            else
            {
                var datesSelectedView = new TimeOffDateAndTime(_timeOffRequestDetails.TimeOffDate, (int)_timeOffRequestDetails.HoursTaken, 0, true)
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                slPTODates.Children.Add(datesSelectedView);
            }

            // Only the exact string "PENDING" shows the remove label; the tap recognizer is added
            // either way, but a hidden label cannot be tapped.
            RemoveLabel.IsVisible = _timeOffRequestDetails.TimeOffStatus == "PENDING";
            TapGestureRecognizer removeRecognizer = new TapGestureRecognizer();
            removeRecognizer.Tapped += ShowCancelRequestDialog;
            RemoveLabel.GestureRecognizers.Add(removeRecognizer);

            // The resource key is "lbl" plus the status with spaces removed, so "PENDING" looks up
            // "lblPENDING".
            lblStatusData.Text = ResourceHandler.GetPropertyValue("lbl" + _timeOffRequestDetails.TimeOffStatus.Replace(" ", ""));
            lblPolicyName.Text = _timeOffRequestDetails.TimeOffBenefitCode;
            lblTotalHoursData.Text = _timeOffRequestDetails.HoursTakenFormatted;
        }

        /// <summary>
        /// Being async void, any exception escaping here could not be awaited by a caller, so every
        /// failure after confirmation is caught below.
        /// </summary>
        private async void ShowCancelRequestDialog(object sender, EventArgs args)
        {
            var userResponse = await DisplayAlert(ResourceHandler.GetPropertyValue("AlertConfirmation"),
                ResourceHandler.GetPropertyValue("CancelPTOMessage"),
                ResourceHandler.GetPropertyValue("AlertYes"),
                ResourceHandler.GetPropertyValue("AlertNo"));

            // Declining returns before the try, so no service call is made and the finally block's
            // tracking event is not logged.
            if(!userResponse)
            {
                return;
            }

            try
            {
                _activityIndicator?.ShowActivityIndicator();

                var response = await
                    ServiceFactory
                    .CreateTimeOffService()
                    .DeleteTimeOffRequest(Util.Instance.SelectedClient.ClientId, (long)Util.Instance.SelectedClient.EmployeeUid, _timeOffRequestId);

                // The dirty flag and the message carrying the request id tell other screens to
                // reload before this page closes.
                if ((int)response.StatusCode == 200)
                {
                    _activityIndicator?.HideActivityIndicator();
                    Util.Instance.IsCalendarDirty = true;
                    MessagingCenter.Send("RefreshTimeOffRequestsMenu", "RefreshMenu", _timeOffRequestId);
                    OnBackButtonPressed();
                    _toastInterface.ShowToast(ResourceHandler.GetControlValue("toastCancelPTO"), true, true);
                    return;
                }

                // A 404 closes the page with the DuplicateRequest alert instead of the generic
                // error.
                if ((int)response.StatusCode == 404)
                {
                    _activityIndicator?.HideActivityIndicator();
                    OnBackButtonPressed();
                    AlertsHelper.DisplayAlertWithDictionaryData("DuplicateRequest", "CancelPTORequestExists", "AlertOk");
                    return;
                }

                // Any other status code also closes the page, then shows the generic error.
                _activityIndicator?.HideActivityIndicator();
                OnBackButtonPressed();

                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            catch (AppNetworkError e)
            {
                // Unlike the status-code branches, exceptions leave the page open so the user can
                // try again.
                Logger.ReportException(e);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                _activityIndicator?.HideActivityIndicator();
                AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
            }
            finally
            {
                // Runs for every path after confirmation, including the early returns on 200 and
                // 404.
                Logger.TrackEvent("User Removed TimeOff Request");
            }
        }
    }
}
