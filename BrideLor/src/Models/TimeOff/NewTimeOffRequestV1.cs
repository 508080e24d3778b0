/*
 * A new time-off request body whose days are TimeOffRequestDayV1 entries with integer hours; it
 * sends no benefit id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.TimeOff
{
    public class NewTimeOffRequestV1
    {
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeId")]
        public long EmployeeId { get; set; }

        [JsonProperty("benefitCode")]
        public string BenefitCode { get; set; }

        [JsonProperty("days")]
        public List<TimeOffRequestDayV1> Days { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }
    }
}
