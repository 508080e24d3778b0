using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// Hours of one day summed by department, labor codes and earning code.
    /// </summary>
    public class TimeCardHourGroup
    {
        [JsonProperty("departmentUid")]
        public long DepartmentUid { get; set; }

        [JsonProperty("displayDepartment")]
        public string DisplayDepartment { get; set; }

        [JsonProperty("laborCodes")]
        public string LaborCodes { get; set; }

        [JsonProperty("displayEarning")]
        public string DisplayEarning { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        public string AmountFormatted => Amount.ToString("#0.00");
    }
}
