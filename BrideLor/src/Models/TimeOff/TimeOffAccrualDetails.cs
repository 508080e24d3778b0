/*
 * Holds one benefit's available and used hours read from JSON, with display strings that append
 * the localized hours label.
 */
using Newtonsoft.Json;

namespace BrideLor.Models.TimeOff
{
    /// <summary>
    /// The balance of one time-off policy (benefit).
    /// </summary>
    public class TimeOffAccrualDetails
    {
        [JsonProperty("benefitId")]
        public string BenefitId { get; set; }

        [JsonProperty("benefitCode")]
        public string BenefitCode { get; set; }

        [JsonProperty("benefitDescription")]
        public string BenefitDescription { get; set; }

        [JsonProperty("availableBalance")]
        public decimal AvailableBalance { get; set; }

        [JsonProperty("usedHours")]
        public decimal UsedHours { get; set; }

        /// <summary>
        /// Null when BenefitDescription is null; ToUpper follows the current culture.
        /// </summary>
        public string BenefitDescriptionUpperCased => BenefitDescription?.ToUpper();

        /// <summary>
        /// The "0.##" format drops trailing zeros, so 8.50 shows as "8.5" and 8.00 as "8" before
        /// the label.
        /// </summary>
        public string AvailableTitleText => AvailableBalance.ToString("0.##") + ResourceHandler.GetControlValue("lblHrs");

        public string UsedTitleTextFormatted => UsedHours.ToString("0.##") + ResourceHandler.GetControlValue("lblHrs");
    }
}
