using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// A state the address editor offers: its code and name.
    /// </summary>
    public class StateLookup
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
