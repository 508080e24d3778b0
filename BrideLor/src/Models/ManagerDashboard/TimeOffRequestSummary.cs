/*
 * Holds one time-off request read from JSON (id, benefit, status, status time, date range and
 * total hours) and builds the display text for its dates in the app's language.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// A pending time-off request within a pay period the manager reviews.
    /// </summary>
    public class TimeOffRequestSummary
    {
        [JsonProperty("timeOffRequestId")]
        public Guid TimeOffRequestId { get; set; }

        [JsonProperty("benefitId")]
        public string BenefitId { get; set; }

        [JsonProperty("benefitCode")]
        public string BenefitCode { get; set; }

        [JsonProperty("statusCode")]
        public string StatusCode { get; set; }

        /// <summary>
        /// Nullable, so a request whose status has no update time reads as null.
        /// </summary>
        [JsonProperty("statusUpdateTime")]
        public DateTime? StatusUpdateTime { get; set; }

        [JsonProperty("fromDate")]
        public DateTime FromDate { get; set; }

        [JsonProperty("toDate")]
        public DateTime ToDate { get; set; }

        [JsonProperty("totalHours")]
        public decimal TotalHours { get; set; }

        public string DisplayTimeOffDates
        {
            get
            {
                // One culture object serves every format call in this getter.
                var culture = new CultureInfo(BrideLorMainApp.Language);
                // Only the date parts are compared, so a range that starts and ends on the same
                // day shows one date such as "Mar 05", while a longer one shows "Mar 05 - Mar 07".
                return FromDate.Date == ToDate.Date
                    ? FromDate.ToString("MMM dd", culture)
                    : FromDate.ToString("MMM dd", culture) + " - " + ToDate.ToString("MMM dd", culture);
            }
        }
    }
}
