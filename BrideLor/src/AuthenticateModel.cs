/*
 * Carries a token response deserialized by Newtonsoft.Json, mapping snake_case and dot-prefixed
 * JSON keys such as access_token and .expires onto properties.
 */
using System;
using Newtonsoft.Json;

namespace BrideLor
{
    public class AuthenticateModel
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("mfaProcess")]
        public string MfaProcess { get; set; }

        /// <summary>
        /// Issued is read as a DateTime but Expires as a DateTimeOffset, so only Expires keeps the
        /// offset carried in the JSON value.
        /// </summary>
        [JsonProperty(".issued")]
        public DateTime Issued { get; set; }

        [JsonProperty(".expires")]
        public DateTimeOffset Expires { get; set; }
    }
}
