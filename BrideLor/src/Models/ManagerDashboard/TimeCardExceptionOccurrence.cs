/*
 * Carries one day's time card exception as read from and sent back to the service in JSON: its
 * keys, client, date, text, critical and edited flags, note, chosen reason and the pay period it
 * falls in. FormattedDate renders the date for display in the app's language.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace BrideLor.Models.ManagerDashboard
{
    /// <summary>
    /// One time card exception on one day; sent back when the manager acknowledges it.
    /// </summary>
    public class TimeCardExceptionOccurrence
    {
        [JsonProperty("timeCardExceptionId")]
        public Guid TimeCardExceptionId { get; set; }

        /// <summary>
        /// Nullable, so an exception with no policy reads and writes as JSON null.
        /// </summary>
        [JsonProperty("timeCardExceptionPolicyId")]
        public Guid? TimeCardExceptionPolicyId { get; set; }

        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("exception")]
        public string Exception { get; set; }

        [JsonProperty("isCritical")]
        public bool IsCritical { get; set; }

        [JsonProperty("isEdited")]
        public bool IsEdited { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// Null until a reason category is chosen; it is then serialized as JSON null.
        /// </summary>
        [JsonProperty("reasonCategoryId")]
        public Guid? ReasonCategoryId { get; set; }

        [JsonProperty("reasonCodeAssociationCount")]
        public int ReasonCodeAssociationCount { get; set; }

        [JsonProperty("payPeriodStartDate")]
        public DateTime PayPeriodStartDate { get; set; }

        [JsonProperty("payPeriodEndDate")]
        public DateTime PayPeriodEndDate { get; set; }

        /// <summary>
        /// Gives the short weekday, short month and a zero-padded day, so the 3rd of a month shows
        /// as "03", in the culture built from BrideLorMainApp.Language on each read.
        /// </summary>
        public string FormattedDate => Date.ToString("ddd, MMM dd", new CultureInfo(BrideLorMainApp.Language));
    }
}
