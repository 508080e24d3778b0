/*
 * Shows a managed employee's summary and opens that employee's immunization records. The
 * constructor keeps the employee for later navigation, builds the page, and then sets a view model
 * made from the employee and the access object.
 */
using System;
using BrideLor.ViewModels.ManageEmployeeProfile;
using BrideLor.Views.MyProfile;
using Xamarin.Forms;

namespace BrideLor.Views.ManageEmployeeProfile
{
    public partial class ManageEmployeeSummaryView : ITapLock
    {
        private readonly EmployeeInfo _employee;

        public TapLockVars TapLockVars { get; set; }

        /// <summary>
        /// The summary tab of a managed employee; the view model loads the profile itself.
        /// </summary>
        public ManageEmployeeSummaryView(EmployeeInfo employee, ManageEmployeeAccess employeeAccess)
        {
            _employee = employee;
            InitializeComponent();
            BindingContext = new ManageEmployeeSummaryViewModel(employee, employeeAccess);
        }

        private async void ViewImmunizationRecords_Clicked(object sender, EventArgs e)
        {
            // The tap lock is only requested when the session is valid, because of the
            // short-circuit. An early return therefore never leaves a lock held.
            if (!Util.Instance.HasValidSession() || !this.AcquireTapLock())
            {
                return;
            }

            try
            {
                await Navigation.PushAsync(new ImmunizationRecordsView(_employee));
            }
            finally
            {
                // This runs even if PushAsync throws, so a failed navigation does not block later
                // taps.
                this.ReleaseTapLock();
            }
        }
    }
}
