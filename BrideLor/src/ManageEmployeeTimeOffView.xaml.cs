/*
 * Lists an employee's time-off requests through a view model built from the constructor arguments,
 * and opens other pages from the list. The view model becomes the binding context, and its
 * RequestTapped event is wired to a handler that pushes a details page for the selected request. A
 * separate tap handler opens a modal page for recording an absence for the same employee. Both
 * paths do nothing unless the session is valid.
 */
using System;
using System.Collections.Generic;
using BrideLor.Models.ManageTimeOff;
using BrideLor.ViewModels.ManageEmployeeProfile;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Models;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageEmployeeTimeOffView : ContentView, ITapLock
    {
        readonly ManageEmployeeTimeOffViewModel _vm;
        readonly IActivityIndicator _activityIndicator;
        readonly EmployeeInfo _employeeInfo;

        public TapLockVars TapLockVars { get; set; }

        public ManageEmployeeTimeOffView(
            List<ManageTimeOffRequest> employeeRequests,
            EmployeeInfo employeeInfo,
            bool hasTimeOffAccess,
            bool hasRecordedAbsence = false)
        {

            InitializeComponent();
            _employeeInfo = employeeInfo;

            // XAML bindings and _vm share this one view model instance, which is built from all
            // four constructor arguments.
            BindingContext = new ManageEmployeeTimeOffViewModel(
                employeeRequests,
                employeeInfo,
                hasTimeOffAccess,
                hasRecordedAbsence);

            _vm = (ManageEmployeeTimeOffViewModel)BindingContext;
            // The handler reads _vm.selectedRequest, so the view model must set that property
            // before it raises RequestTapped.
            _vm.RequestTapped += ShowManageTimeoffRequestDetails;
            LoadUI();
        }

        private void LoadUI()
        {
            // Both label texts are looked up by resource key, not hard-coded.
            noApprovedRequestsLabel.Text = ResourceHandler.GetControlValue("lblNoApprovedRequests");
            noPendingRequestsLabel.Text = ResourceHandler.GetControlValue("lblNoPendingRequests");
        }

        public async void ShowManageTimeoffRequestDetails(object sender, EventArgs args)
        {
            try
            {
                if (Util.Instance.HasValidSession())
                {
                    _activityIndicator?.ShowActivityIndicator();

                    var manageTimeOffRequestDetailsView = new ManageTimeOffDetailsView(_vm.selectedRequest);
                    await Navigation.PushAsync(manageTimeOffRequestDetailsView,false);

                    _activityIndicator?.HideActivityIndicator();
                }
            }
            catch (AppNetworkError ex)
            {
                Logger.ReportException(ex);

                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);

                _activityIndicator?.HideActivityIndicator();

                AlertsHelper.DisplayAlertWithDictionaryData("AlertTitle", "ManageTimeOffDetailsError", "AlertOk");
            }
            finally
            {
                // This event is tracked even when the session check fails and no page is pushed.
                Logger.TrackEvent("User Viewed Manage TimeOff Details");
            }
        }

        async void RecordAbsenceTapped(object sender, EventArgs e)
        {
            // A repeated tap does nothing while the tap lock is held.
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock()) return;

            BrideLorMainApp.DisplayNetworkError();

            // The parameters carry the current local time, the employee and the ManageTimeOff
            // feature.
            var requestTimeOffPreferences = new NewRequestTimeOffParams(
                DateTime.Now,
                null,
                _employeeInfo,
                AppConstants.AppFeature.ManageTimeOff);

            await Navigation.PushModalAsync(new NewRequestTimeOff(requestTimeOffPreferences), true);
        }
    }
}
