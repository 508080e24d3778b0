using BrideLor.APIs;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services {

    /// <summary>
    /// Refit appends the token from the configured AuthorizationHeaderValueGetter to this bare
    /// Bearer scheme.
    /// </summary>
    [Headers( "Authorization: Bearer" )]
    public interface IAuthorizationV1
	{
        /// <summary>
        /// Exchange authentication login token
        /// </summary>
        /// <param name="model">Model of exchange token request</param>
        /// <returns>Exchange token response</returns>
        [Post("/mobileinfrastructureservice/api/v2_2/ExchangeAccessToken")]
        Task<HttpResponseMessage> ExchangeAuthToken([Body(BodySerializationMethod.Json)] ExchangeTokenRequestModel model);
    }
}
