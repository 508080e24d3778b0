using System;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The employee, pay period and day a manager's daily time card page is opened for.
    /// </summary>
    public class TimeCardDayInfo
    {
        public TimeCardDayInfo(TimeCardInfo timeCardInfo)
        {
            EmployeeUid = timeCardInfo.EmployeeUid;
            FirstName = timeCardInfo.FirstName;
            LastName = timeCardInfo.LastName;
            IsCurrentPayPeriod = timeCardInfo.IsCurrentPayPeriod;
            PayPeriodReviewData = timeCardInfo.PayPeriodReviewData;
        }

        public long EmployeeUid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsCurrentPayPeriod { get; set; }

        public DateTime WorkDate { get; set; }

        public PayPeriodReviewData PayPeriodReviewData { get; set; }
    }
}
