namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// The employee and pay period a manager's time card page is opened for.
    /// </summary>
    public class TimeCardInfo
    {
        public long EmployeeUid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool HasApproveTimeCard { get; set; }

        public bool IsCurrentPayPeriod { get; set; }

        public PayPeriodReviewData PayPeriodReviewData { get; set; }
    }
}
