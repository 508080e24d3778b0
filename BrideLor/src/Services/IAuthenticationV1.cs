using BrideLor.APIs;
using BrideLor.Authentication;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;
namespace BrideLor.Services {
    /// <summary>
    /// RefreshAuthToken returns a parsed AuthTokenResponse, so Refit throws ApiException on a
    /// failing status. The other two return the raw response and leave status checks to callers.
    /// The two bools of GetAuthentication are unbound, so they go in the query string.
    /// </summary>
    public interface IAuthenticationV1
	{
        /// <summary>
        /// Refresh login token
        /// </summary>
        /// <param name="model">Refresh Token Request Model</param>
        /// <returns>Returns refresh token</returns>
        [Post("/mobileinfrastructureservice/api/v2_2/RefreshToken")]
        Task<AuthTokenResponse> RefreshAuthToken([Body(BodySerializationMethod.UrlEncoded)] RefreshTokenRequestModel model);
        
        /// <summary>
        /// Gets authentication login token
        /// </summary>
        /// <param name="model">Password token request model</param>
        /// <param name="changeClient">Boolean value of change client path</param>
        /// <param name="isPasswordAuthenticate">Boolean value of Credentials path</param>
        /// <returns></returns>
        [Post("/mobileinfrastructureservice/api/v2_2/Authenticate")]
        Task<HttpResponseMessage> GetAuthentication([Body(BodySerializationMethod.UrlEncoded)] PasswordTokenRequestModel model, bool changeClient, bool isPasswordAuthenticate);
        
        /// <summary>
        /// Determine if SSO is available Step 1:
        /// </summary>
        /// <param name="username">Current username</param>
        /// <returns></returns>
        [Get("/mobileinfrastructureservice/api/v3/GetSSOIdentityProvider?username={username}")]
		Task<HttpResponseMessage> GetSSOIdentityProvider(string username);
	}
}
