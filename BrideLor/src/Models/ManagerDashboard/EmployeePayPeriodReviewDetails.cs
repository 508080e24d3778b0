using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One employee's current and previous pay period, as the manager's time card page shows them.
    /// </summary>
    public class EmployeePayPeriodReviewDetails
    {
        [JsonProperty("currentPayPeriod")]
        public PayPeriodReviewData CurrentPayPeriod { get; set; }

        [JsonProperty("previousPayPeriod")]
        public PayPeriodReviewData PreviousPayPeriod { get; set; }
    }
}
