namespace BrideLor
{
    using Newtonsoft.Json;

    /// <summary>
    /// Class used to hold the result from SSO. Error results and the access token results.
    /// </summary>
    public class SSOAuthResult : AuthTokenResponse
    {
        /// <summary>
        /// Gets or sets the error value if there is an error
        /// </summary>
        [JsonProperty("error")]
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the error description if there is an error
        /// </summary>
        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Gets or sets the error code if there is an error
        /// </summary>
        [JsonProperty("error_code")]
        public string ErrorCode { get; set; }
    }
}
