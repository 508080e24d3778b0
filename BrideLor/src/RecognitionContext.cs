/*
 * Holds recognition data for the current user: a page of recognitions with its list view model. It
 * also runs the flow that fetches a recognition auth token and, when sessions are valid, the
 * user's recognition profile into Util.Instance. Both fetches use a recognition service created
 * with the context. On a non-OK status or an HttpRequestException they fall back to empty models.
 */
using BrideLor.Models.Recognition;
using BrideLor.Services.Factory;
using Plugin.Settings;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;

namespace BrideLor
{
    public class RecognitionContext
    {
        public RecognitionPaginatedResult<RecognitionModel> Recognitions;
        private RecognitionsListViewModel _recognitionsListViewModel;

        public RecognitionsListViewModel RecognitionsListViewModel => _recognitionsListViewModel;

        /// <summary>
        /// Created once, when the context is constructed, and reused for both the token and profile
        /// calls.
        /// </summary>
        private Services.IRecognitionService _recognitionsApi = ServiceFactory.CreateRecognitionService();

        /// <summary>
        /// Replaces the held result and builds a new list view model around it. Until this is
        /// called, the RecognitionsListViewModel property returns null.
        /// </summary>
        public void InitializeRecognitionsContext(RecognitionPaginatedResult<RecognitionModel> recognitions)
        {
            Recognitions = recognitions;
            _recognitionsListViewModel = new RecognitionsListViewModel(Recognitions);
        }

        public async Task InitializeRecognitionsTokenContext()
        {
            // Get the Token!
            Util.Instance.RecognitionAuthTokenResponse = await GetRecognitionsToken();

            // By this point the token is already stored, even if it is an empty fallback. The
            // recognition session check runs only when the general session check passes, and the
            // profile is fetched only when both pass.
            bool hasValidSession = Util.Instance.HasValidSession(false);

            if (hasValidSession)
            {
                hasValidSession = await Util.Instance.HasValidRecognitionSession();
            }

            if (hasValidSession)
            {
                Util.Instance.RecognitionUserProfile = await GetUserProfile();
            }
        }

        private async Task<AuthTokenResponseModel> GetRecognitionsToken()
        {
            try
            {
                var response = await _recognitionsApi.GetAuthTokenAsync(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var tokenResponse = JsonConvert.DeserializeObject<AuthTokenResponseModel>(await response.Content.ReadAsStringAsync());
                    Logger.TrackEvent("Recognition Token Fetch: Got recognition token");
                    return tokenResponse;
                }

                // A non-OK status yields an empty model rather than null. Exceptions other than
                // HttpRequestException, such as JSON parse errors, still propagate to the caller.
                return new AuthTokenResponseModel();
            }
            catch (HttpRequestException exception)
            {
                Logger.ReportException(exception);
                return new AuthTokenResponseModel();
            }
        }

        private async Task<UserProfile> GetUserProfile()
        {
            try
            {
                var response = await _recognitionsApi.GetEmployeeProfile(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var userProfile = JsonConvert.DeserializeObject<UserProfile>(await response.Content.ReadAsStringAsync());
                    Logger.TrackEvent("Recognition User Profile: Got user profile");
                    return userProfile;
                }

                // Follows the same fallback rules as the token fetch above.
                return new UserProfile();
            }
            catch (HttpRequestException exception)
            {
                Logger.ReportException(exception);
                return new UserProfile();
            }
        }
    }
}
