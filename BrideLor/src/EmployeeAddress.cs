/*
 * A plain JSON-mapped record of address fields, all strings. Newtonsoft leaves a field null when
 * its key is missing.
 */
using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An employee's postal address.
    /// </summary>
    public class EmployeeAddress
    {
        [JsonProperty("line1")]
        public string Line1 { get; set; }

        [JsonProperty("line2")]
        public string Line2 { get; set; }

        [JsonProperty("suite")]
        public string Suite { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Zip is a string, so leading zeros and forms like 12345-6789 survive the round trip.
        /// </summary>
        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }
}
