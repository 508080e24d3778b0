namespace BrideLor
{
    using Newtonsoft.Json;

    /// <summary>
    /// A class representing the information used to request user information
    /// </summary>
    public class SSOUserInfoRequestModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUserInfoRequestModel"/> class
        /// </summary>
        /// <param name="refreshtoken">refresh token to get user info</param>
        /// <param name="clientid">Client Id of th user</param>
        public SSOUserInfoRequestModel(string refreshtoken, int clientid)
        {
            // The JSON names come from the attributes, so renaming these properties does not
            // change the request body.
            clientId = clientid;
            refreshToken = refreshtoken;
            // The version is read once here. refreshToken and AppVersion have no setter, so only
            // clientId can change afterwards.
            AppVersion = BrideLorMainApp.AppVersion;
        }

        /// <summary>
        /// Gets refreshtoken from SSO Login
        /// </summary>
        [JsonProperty("refreshToken")]
        public string refreshToken { get; }

        /// <summary>
        /// Gets or Sets client id of the user
        /// </summary>
        [JsonProperty("clientId")]
        public int clientId { get; set; }

        /// <summary>
        /// Gets the app VErsion
        /// </summary>
        [JsonProperty("appVersion")]
        public string AppVersion { get; }
    }
}
