/*
 * Deserialization target for a token response: token, expiry as text and as an integer, and
 * scopes.
 */
using Newtonsoft.Json;

namespace BrideLor.Models.Recognition
{
    public class AuthTokenResponseModel
    {
        [JsonProperty("token")]
        public string token { get; set; }

        [JsonProperty("expires")]
        public string expires { get; set; }

        [JsonProperty("expires_in")]
        public int expires_in { get; set; }

        [JsonProperty("scopes")]
        public string scopes { get; set; }
    }
}
