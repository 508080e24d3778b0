using Newtonsoft.Json;

namespace BrideLor
{
    /// <summary>
    /// An earning code of the client company that hours can be entered under.
    /// </summary>
    public class ClientEarningCode
    {
        [JsonProperty("clientEarningCodeUid")]
        public string ClientEarningCodeUid { get; set; }

        [JsonProperty("earningCode")]
        public string EarningCode { get; set; }

        [JsonProperty("clientEarningDescription")]
        public string ClientEarningDescription { get; set; }

        /// <summary>
        /// "R" marks regular pay, which is selected by default.
        /// </summary>
        [JsonProperty("payCategory")]
        public string PayCategory { get; set; }

        [JsonIgnore]
        public bool IsSelected { get; set; }
    }
}
