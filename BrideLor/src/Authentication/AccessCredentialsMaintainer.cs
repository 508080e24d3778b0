/*
 * Keeps the current credentials and hands out an access token for outgoing requests.
 * GetAccessTokenAsync reads the stored credentials. It sends the user back to login once they have
 * expired, refreshes them through the authentication service when under four minutes remain, and
 * otherwise returns the stored token. A refresh saves the new credentials, updates the shared
 * session on Util.Instance and, when recognition is visible, also fetches a new recognition token.
 * The HTTP handlers call this on every send, so any request can start a refresh.
 */
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System;
using Refit;
using BrideLor.Models.Recognition;
using BrideLor.Services.Factory;
using BrideLor.Services;
using BrideLor.APIs;

namespace BrideLor.Authentication
{
    public class AccessCredentialsMaintainer : IAccessCredentialsMaintainer<AccessCredentials>
    {
        /// <summary>
        /// Guards only the write of refreshed credentials to the repository.
        /// </summary>
        readonly object _tokenRequestLock = new object();

        /// <summary>
        /// Tokens with less time left than this are refreshed before use.
        /// </summary>
        static readonly TimeSpan ExpirationRefreshBuffer = TimeSpan.FromMinutes(4);
        static readonly TimeSpan HardExpiration = TimeSpan.FromMinutes(0);
        readonly ISecureTokenRepository<AccessCredentials> _tokenRepository;
        /// <summary>
        /// True while a refresh runs. A call that arrives meanwhile skips the service and returns
        /// the current session token.
        /// </summary>
        bool _isRefreshingToken = false;

        public AccessCredentialsMaintainer(ISecureTokenRepository<AccessCredentials> tokenRepository)
        {
            _tokenRepository = tokenRepository;
        }

        public void UpdateCredentials(AccessCredentials credentials)
        {
      
            _tokenRepository.SetAccessCredentials(credentials);
        }

        public void ClearCredentials()
        {
            _tokenRepository.DeleteAccessCredentials();
        }

        public async Task<string> GetAccessTokenAsync()
        {
            var credentials = _tokenRepository.GetAccessCredentialsOrDefault();

            // Null means no credentials were saved or they were cleared.
            // GetAuthenticationHeaderAsync catches this and returns no header.
            if (credentials == null) { throw new Exception("No access token has been set."); }

            var timeToExpiration = credentials.GetTimeToExpiration();
            // HardExpiration is zero, so this branch is the already-expired case: the user is
            // asked to log in again and the caller gets null instead of a token.
            if (timeToExpiration <= HardExpiration)
            {
                Util.Instance.AskTheUserToLoginAgain(null, true);
                return null;
            }

            // Example: 3 minutes left is under the 4-minute buffer, so a refresh runs. With 10
            // minutes left the stored token is returned unchanged.
            if (timeToExpiration < ExpirationRefreshBuffer)
            {
                return await RequestAccessTokenAsync(credentials).ConfigureAwait(false);
            }

            return credentials.AccessToken;
        }

        public async Task<AuthenticationHeaderValue> GetAuthenticationHeaderAsync()
        {
            try
            {
                var token = await GetAccessTokenAsync().ConfigureAwait(false);
                
                // A null token, from an expired session or a failed refresh, yields no header. The
                // plain authenticated handler reads that as a timed-out session.
                if (token != null)
                    return new AuthenticationHeaderValue("Bearer", token);

                return null;
                    
            }
            catch (Exception ex)
            {
                // Every failure, including missing credentials, is logged and becomes a null
                // header instead of an exception in the HTTP pipeline.
                Logger.ReportException(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the refresh request from the stored refresh token plus the session token and
        /// selected client on Util.Instance. On success it returns the new access token. On any
        /// error it sends the user to login and returns null.
        /// </summary>
        async Task<string> RequestAccessTokenAsync(IAccessCredentials model)
        {
            var service = ServiceFactory.CreateAuthenticationService();
            var authToken = Util.Instance.AuthResult.Access_Token.AccessToken;
            var clientId = Util.Instance.SelectedClient.ClientId.ToString();
            // Without an employee uid the request carries null for that field.
            var employeeId = Util.Instance.SelectedClient.EmployeeUid.HasValue ? Util.Instance.SelectedClient.EmployeeUid.ToString() : null;

            RefreshTokenRequestModel model1 =
                new RefreshTokenRequestModel(model.RefreshToken, authToken, clientId, employeeId);
            try
            {
                if (!_isRefreshingToken)
                {
                    _isRefreshingToken = true;
                    try
                    {
                        var authResponse = await service.RefreshAuthToken(model1).ConfigureAwait(false);
                        // The response's Expires text goes through Convert.ToDateTime. Text that
                        // cannot be parsed throws and ends in the login prompt below.
                        var expiresDate = new DateTimeOffset(Convert.ToDateTime(authResponse.Expires));
                        var credentials = new AccessCredentials(authResponse.AccessToken, authResponse.RefreshToken, expiresDate);
                        lock (_tokenRequestLock)
                        {
                            _tokenRepository.SetAccessCredentials(credentials);
                        }
                    
                        // The session object is updated as well as the store, because other code,
                        // such as the profile-image client, reads the token from Util.Instance.
                        Util.Instance.AuthResult.Access_Token = authResponse;
                        Util.Instance.ValidSession = true;
                        if (Util.Instance.AppContext.RecognitionVisible)
                            await RefreshRecognitionTokenAsync().ConfigureAwait(false);
                        // Saves a separate copy of the new refresh token under this key.
                        ResourceHandler.StoreKeyValuePair("RefreshTokenForFP",
                            Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                        return authResponse.AccessToken;
                    }
                    finally
                    {
                        // Held until the recognition token is refreshed too: its request would
                        // otherwise start another refresh of a token that is still short.
                        _isRefreshingToken = false;
                    }
                }

                // Reached only while another refresh is running. The caller gets the existing
                // session token, not a fresh one.
                return authToken;
            }
            catch (ApiException ex)
            {
                Util.Instance.AskTheUserToLoginAgain(ex, true);
                return null;
            }
            catch (Exception ex)
            {
                Util.Instance.AskTheUserToLoginAgain(ex, true);
                return null;
            }
        }

        /// <summary>
        /// Fetches a recognition token for the selected client and employee and stores it on
        /// Util.Instance. It clears the token on a non-200 status or any error. EmployeeUid.Value
        /// throws when the client has no employee uid, which lands in the catch and also clears the
        /// token.
        /// </summary>
        public async Task RefreshRecognitionTokenAsync()
        {
            try
            {
                var recognitionService = ServiceFactory.CreateRecognitionService();
                var response = await recognitionService.GetAuthTokenAsync(Util.Instance.SelectedClient.ClientId, Util.Instance.SelectedClient.EmployeeUid.Value);
                if ((int)response.StatusCode == 200)
                {
                    AuthTokenResponseModel responseModel = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthTokenResponseModel>(response.Content.ReadAsStringAsync().Result);
                    Util.Instance.RecognitionAuthTokenResponse = responseModel;
                }
                else
                {
                    Util.Instance.RecognitionAuthTokenResponse = null;
                }
            }
            catch (ApiException ex)
            {
                Logger.ReportException(ex);
                Util.Instance.RecognitionAuthTokenResponse = null;
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                Util.Instance.RecognitionAuthTokenResponse = null;
            }
        }
    }
}
