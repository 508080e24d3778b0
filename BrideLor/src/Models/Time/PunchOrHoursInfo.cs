using System;
using BrideLor.Models.ManagerDashboard;

namespace BrideLor.Models.Time
{
    /// <summary>
    /// What the manager's punch/hours page is opened for: the employee, the day and, when editing,
    /// the punch pair or hour entry. The page edits PunchPair and SelectedHour in place.
    /// </summary>
    public class PunchOrHoursInfo
    {
        public long EmployeeUid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime WorkDate { get; set; }

        public PayPeriodReviewData PayPeriodReviewData { get; set; }

        /// <summary>
        /// The localized "Punch" or "Hours" option text.
        /// </summary>
        public string SelectedOption { get; set; }

        public bool IsEdit { get; set; }

        public bool IsInPunch { get; set; }

        public bool IsOutPunch { get; set; }

        /// <summary>
        /// The time of the punch being edited.
        /// </summary>
        public DateTime OriginalDateTime { get; set; }

        public PunchPair PunchPair { get; set; }

        public Hour SelectedHour { get; set; }
    }
}
