/*
 * Maps the time sheet JSON for one employee and one pay period. Both lists start empty, so a
 * detail built in code, or from JSON that lacks those keys, holds empty lists rather than null.
 */
using System;
using System.Collections.Generic;
using BrideLor.Models.ManagerDashboard;
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's time sheet for one pay period: the time card days and the hours per date.
    /// </summary>
    public class TimeSheetDailyDetail
    {
        /// <summary>
        /// ClientId and EmployeeUid both zero is what TimeSheetDetailsView treats as an empty
        /// detail that has to be loaded first.
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("employeeUid")]
        public long EmployeeUid { get; set; }

        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }

        [JsonProperty("endDate")]
        public DateTime EndDate { get; set; }

        [JsonProperty("payPeriodStartDate")]
        public DateTime PayPeriodStartDate { get; set; }

        [JsonProperty("payPeriodEndDate")]
        public DateTime PayPeriodEndDate { get; set; }

        [JsonProperty("timeCardDays")]
        public List<TimeCardDay> TimeCardDays { get; set; } = new List<TimeCardDay>();

        [JsonProperty("dateHours")]
        public List<TimeSheetDateHours> DateHours { get; set; } = new List<TimeSheetDateHours>();
    }
}
