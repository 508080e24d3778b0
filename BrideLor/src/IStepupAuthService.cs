/*
 * Refit client for step-up authentication that asks the server whether a challenge is needed and
 * posts the challenge answer as JSON. Both calls return the raw HTTP response, so the caller must
 * check its status.
 */
using BrideLor.APIs;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrideLor
{
    public interface IStepupAuthService
    {
        [Get("/mobileinfrastructureservice/api/v2_1/StepupAuth/ShouldChallenge")]
        Task<HttpResponseMessage> ShouldChallenge();

        [Post("/mobileinfrastructureservice/api/v2_1/StepupAuth/VerifyChallenge")]
        Task<HttpResponseMessage> VerifyChallenge([Body(BodySerializationMethod.Json)]StepupChallengeModel model);
    }
}
