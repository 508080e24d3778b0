/*
 * Builds a one-tap work punch for the selected client's employee, stamped with the current time.
 * PunchViewModelBase.PerformPunch runs the rest of the flow.
 */
using System;
using BrideLor.Interfaces;
using BrideLor.Helpers;
using BrideLor.Models.Time;
using BrideLor.Services;

namespace BrideLor.ViewModels.Time
{
    public class QuickTimePunchViewModel : PunchViewModelBase
    {
        public QuickTimePunchViewModel(ITimePunchService punchService, IToast toastInterface, IAlertAdapter alert)
            : base(punchService, toastInterface, alert) { }

        protected override Punch BuildPunch()
        {
            // Throws when no employee is selected. PerformPunch catches this and shows the generic
            // punch error.
            if (Util.Instance.SelectedClient.EmployeeUid == null)
            {
                throw new Exception("An employee is required.");
            }


            // Only ActualDateTime is set; DateTime stays unset, which matches the base class
            // posting regular punches without it.
            var punch = new Punch
            {
                EmployeeId = Util.Instance.SelectedClient.EmployeeUid.Value,
                ClientId = Util.Instance.SelectedClient.ClientId,
                ActualDateTime = DateTimeHelper.GetCurrentDateTime(),
                Activity = "Work",
                Status = "Auto",
                IsTransfer = false
            };

            return punch;
        }
    }
}
