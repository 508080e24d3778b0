/*
 * Builds HttpClient instances for the app's APIs, each with its own message handler that adds
 * authentication before a request goes out. Most factories set the base address from the
 * configuration, using the internal base URL for internal users. The profile-image client sets no
 * base address, so its requests need absolute URLs. Handlers that hold a maintainer ask it for a
 * token on each send, which may refresh the credentials or end the session first. The image
 * handler fixes its token at construction instead. Every handler logs a failed send and rethrows
 * it.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;

namespace BrideLor.Authentication
{
    static class ZallariaApiHttpClient
    {
        /// <summary>
        /// Client with no authorization header; its handler only logs failed sends.
        /// </summary>
        public static HttpClient CreateVanilla()
        {
            var client = new HttpClient(
                    new VanillaHttpClientHandler()
                );

            // The internal or public URL is chosen when the client is built. A client created
            // before IsInternalUser changes keeps the earlier base address.
            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);

            return client;
        }

        /// <summary>
        /// The session token is read and decrypted once, here, so it stays the same for the life of
        /// this client even after the maintainer refreshes it. If decryption yields null, the
        /// handler's constructor throws.
        /// </summary>
        public static HttpClient CreateAuthenticatedClientForProfileImage(string subscriptionKey)
        {
            var client = new HttpClient(
                new AuthenticatedHttpImageClientHandler(
                    Util.Instance.DecryptToken(Util.Instance.AuthResult.Access_Token.AccessToken), subscriptionKey));

            return client;
        }
        
        /// <summary>
        /// Each request from this client carries the decrypted access token and the recognition
        /// token held on Util.Instance.
        /// </summary>
        public static HttpClient CreateAuthenticatedClientForRecognition(AccessCredentialsMaintainer tokenMaintainer)
        {
            var client = new HttpClient(
                    new AuthenticatedHttpRecognitionClientHandler(
                        tokenMaintainer
                    )
                );

            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);

            return client;
        }
        
        /// <summary>
        /// Unlike the other maintainer-based clients, this one sends the header from
        /// GetAuthenticationHeaderAsync as it is, without passing the token through DecryptToken.
        /// </summary>
        public static HttpClient CreateAuthenticatedClient(
            AccessCredentialsMaintainer tokenMaintainer
        )
        {
            var client = new HttpClient(
                    new AuthenticatedHttpClientHandler(
                        tokenMaintainer
                    )
                );

            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);

            return client;
        }

        /// <summary>
        /// The chat and features factories below build this same handler and base address; only
        /// their names differ.
        /// </summary>
        public static HttpClient CreateAuthenticatedClientWithDecryptToken(
            AccessCredentialsMaintainer tokenMaintainer
        )
        {
            var client = new HttpClient(
                    new AuthenticatedHttpClientHandlerTokenDecrypt(
                        tokenMaintainer
                    )
                );

            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);
            return client;
        }

        public static HttpClient CreateAuthenticatedClientForChat(
            AccessCredentialsMaintainer tokenMaintainer
        )
        {
            var client = new HttpClient(
                    new AuthenticatedHttpClientHandlerTokenDecrypt(
                        tokenMaintainer
                    )
                );

            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);
            return client;
        }

        public static HttpClient CreateAuthenticatedClientForFeatures(
           AccessCredentialsMaintainer tokenMaintainer
       )
        {
            var client = new HttpClient(
                    new AuthenticatedHttpClientHandlerTokenDecrypt(
                        tokenMaintainer
                    )
                );

            var baseUrl = Util.Instance.IsInternalUser ? Configuration.AppConfiguration.Instance.InternalBaseUrl : Configuration.AppConfiguration.Instance.BaseUrl;
            ConfigureClient(client, baseUrl);

            return client;
        }

        /// <summary>
        /// Only the base address is set here; all headers come from the handlers.
        /// </summary>
        static void ConfigureClient(HttpClient client, string baseUrl)
        {
            client.BaseAddress = new Uri(baseUrl);
        }

        class VanillaHttpClientHandler : HttpClientHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request,
                global::System.Threading.CancellationToken cancellationToken
            )
            {
                // This response object is replaced by the awaited result. On an exception the
                // rethrow means it is never returned.
                HttpResponseMessage response = new HttpResponseMessage();

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    throw;
                }
                finally
                {
                    stopwatch.Stop();
                }

                return response;
            }
        }
        /// <summary>
        /// Attaches the bearer header from the maintainer. When there is none, it does not contact
        /// the server and returns an empty response, whose default status is 200 OK with no
        /// content.
        /// </summary>
        class AuthenticatedHttpClientHandler : HttpClientHandler
        {
            readonly AccessCredentialsMaintainer _tokenMaintainer;

            public AuthenticatedHttpClientHandler(AccessCredentialsMaintainer tokenMaintainer)
            {
                _tokenMaintainer = tokenMaintainer;
            }
            

            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request,
                global::System.Threading.CancellationToken cancellationToken
            )
            {
                var authenticationHeader = await _tokenMaintainer.GetAuthenticationHeaderAsync().ConfigureAwait(false);
                if (authenticationHeader != null)
                {

                    request.Headers.Authorization = authenticationHeader;
                    HttpResponseMessage response = new HttpResponseMessage();

                    var stopwatch = Stopwatch.StartNew();

                    try
                    {
                        response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        Logger.ReportException(ex);
                        throw;
                    }
                    finally
                    {
                        stopwatch.Stop();
                    }
                    return response;
                }
                else
                {
                    // No request reaches the server in this branch, so the logged event is the
                    // only trace of the call.
                    Logger.TrackApiEvent("User session timed out", null);
                    return new HttpResponseMessage();
                }
            }


        }


   
        /// <summary>
        /// Adds the same fixed bearer token and subscription-key header to every request. A null
        /// token is rejected at construction; the key is not checked.
        /// </summary>
        class AuthenticatedHttpImageClientHandler : HttpClientHandler
        {
            readonly string _getToken;
            readonly string _key;

            public AuthenticatedHttpImageClientHandler(string getToken, string subscriptionKey)
            {
                if (getToken == null) { throw new ArgumentNullException(nameof(getToken)); }

                _getToken = getToken;
                _key = subscriptionKey;
            }

            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request,
                global::System.Threading.CancellationToken cancellationToken
            )
            {
                
                request.Headers.Add("Authorization", "Bearer " + _getToken);
                request.Headers.Add("Ocp-Apim-Subscription-Key", _key);
                HttpResponseMessage response = new HttpResponseMessage();

                var stopwatch = Stopwatch.StartNew();

                try
                {
                    response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    throw;
                }
                finally
                {
                    stopwatch.Stop();
                }

                return response;
            }

        }

        /// <summary>
        /// Asks the maintainer for a token on every send, which may trigger a refresh, then adds
        /// the decrypted bearer token and the recognition token under the sgToken header. Unlike
        /// the decrypt handler, it sends the request even when the maintainer returns null.
        /// </summary>
        class AuthenticatedHttpRecognitionClientHandler : HttpClientHandler
        {
            readonly AccessCredentialsMaintainer _tokenMaintainer;

            public AuthenticatedHttpRecognitionClientHandler(AccessCredentialsMaintainer tokenMaintainer)
            {
                _tokenMaintainer = tokenMaintainer;
            }

            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request,
                global::System.Threading.CancellationToken cancellationToken
            )
            {
                var token = await _tokenMaintainer.GetAccessTokenAsync().ConfigureAwait(false);
                request.Headers.Add("Authorization", "Bearer " + Util.Instance.DecryptToken(token));
                // RecognitionAuthTokenResponse is null after a failed or skipped recognition
                // refresh, so the header value may be null.
                request.Headers.Add("sgToken", Util.Instance.RecognitionAuthTokenResponse?.token);
                
                HttpResponseMessage response = new HttpResponseMessage();

                try
                {
                    response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                   
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    throw;
                }
                return response;
            }


        }

        /// <summary>
        /// Sends only when the maintainer returns a non-blank token. Otherwise it returns the empty
        /// response built first, status 200 with no content, without contacting the server.
        /// </summary>
        class AuthenticatedHttpClientHandlerTokenDecrypt : HttpClientHandler
        {
            readonly AccessCredentialsMaintainer _tokenMaintainer;

            public AuthenticatedHttpClientHandlerTokenDecrypt(AccessCredentialsMaintainer tokenMaintainer)
            {
                _tokenMaintainer = tokenMaintainer;
            }

            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request,
                global::System.Threading.CancellationToken cancellationToken
            )
            {
                var token = await _tokenMaintainer.GetAccessTokenAsync().ConfigureAwait(false);
                HttpResponseMessage response = new HttpResponseMessage();

                if (!string.IsNullOrWhiteSpace(token))
                {
                    // The token is passed through DecryptToken before it goes into the header,
                    // unlike in the plain authenticated handler.
                    request.Headers.Add("Authorization", "Bearer " + Util.Instance?.DecryptToken(token));
                    var stopwatch = Stopwatch.StartNew();

                    try
                    {
                        response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        Logger.ReportException(ex);
                        throw;
                    }
                    finally
                    {
                        stopwatch.Stop();
                    }
                }

                return response;
            }
        }
    }
}
