/*
 * Holds the inputs for opening a new time-off request view: a start date, a request id, an
 * optional employee and a feature that defaults to TimeOff. EmployeeNameFormatted joins the first
 * and last name with a space, or gives an empty string when no employee is set.
 */
using System;
using BrideLor.Models.ManagerDashboard;

namespace BrideLor
{
    public class NewRequestTimeOffParams
    {
        public DateTime FromDate { get; set; }
        public string TimeOffRequestId { get; set; }
        public EmployeeInfo EmployeeInfo { get; set; }
        public AppConstants.AppFeature Feature { get; set; }
        public string EmployeeNameFormatted
        {
            get
            {
                if (EmployeeInfo != null)
                {
                    // A null first or last name formats as empty text, so a missing last name
                    // leaves a trailing space.
                    return String.Format("{0} {1}", EmployeeInfo.FirstName, EmployeeInfo.LastName);
                }
                return string.Empty;
            }
        }

        public NewRequestTimeOffParams(DateTime fromDate, string timeOffRequestId, EmployeeInfo employeeInfo = null, AppConstants.AppFeature appFeature = AppConstants.AppFeature.TimeOff)
        {
            this.FromDate = fromDate;
            this.TimeOffRequestId = timeOffRequestId;
            this.EmployeeInfo = employeeInfo;
            this.Feature = appFeature;
        }
    }
}
