using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// The place a ZIP code look-up returns.
    /// </summary>
    public class ZipCodeModel
    {
        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("countyName")]
        public string CountyName { get; set; }
    }
}
