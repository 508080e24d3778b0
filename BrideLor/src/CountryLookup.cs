using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// A country the address editor offers: its code and name.
    /// </summary>
    public class CountryLookup
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
