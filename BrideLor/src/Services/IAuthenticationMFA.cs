using BrideLor.Authentication;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;
namespace BrideLor.Services
{
    /// <summary>
    /// Refit sends parameters that are bound to neither the path nor the body as query-string
    /// values, so sessionId, choice and phoneNumberId travel in the URL. phoneNumberId is a
    /// non-nullable int and is always sent, even when choice is not sms. In ValidateMFA only the
    /// model is URL-encoded into the body, so the code and the client secret go there.
    /// </summary>
    public interface IAuthenticationMFA
	{
        /// <summary>
        /// Sends MFA code to chosen notification method
        /// </summary>
        /// <param name="sessionId">Session Id being used</param>
        /// <param name="choice">Chosen MFA notification method</param>
        /// <param name="phoneNumberId">Phone number id if choice is sms</param>
        /// <returns></returns>
        [Post("/mobileinfrastructureservice/api/v2_2/MFA/SendChallenge")]
		Task<HttpResponseMessage> SendMfaChallengeCode(string sessionId, string choice, int phoneNumberId);

        /// <summary>
        /// Validates code send through MFA
        /// </summary>
        /// <param name="model">Model of MFA credentials: the code chosen to match and the current client password</param>
        /// <param name="sessionId">Current Session Id</param>
        /// <param name="client_id">current client id</param>
        /// <param name="isGoogleAuthenticator">true if using google authenticator</param>
        /// <returns></returns>
        [Post("/mobileinfrastructureservice/api/v2_2/MFA/Challenge")]
		Task<HttpResponseMessage> ValidateMFA([Body(BodySerializationMethod.UrlEncoded)] MFAValidateChallengeModel model, string sessionId, string client_id, bool isGoogleAuthenticator);
	}
}
