/*
 * Refit client that posts an SSO user-info request as URL-encoded form data and returns the raw
 * HTTP response, which the caller must check for success.
 */
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor.Services
{
    public interface IAuthorizedUserInfoService
    {
        [Post("/mobileinfrastructureservice/api/v2_2/GetAuthorizedUserInfo")]
        Task<HttpResponseMessage> GetAuthorizedUserInfo([Body(BodySerializationMethod.UrlEncoded)]SSOUserInfoRequestModel model);
    }
}
