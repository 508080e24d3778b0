/*
 * Signs a user in, either with a password or stored fingerprint refresh token (LoginUser) or from
 * an SSO response (SSOLoginUser). On success it fills the shared Util.Instance session state and
 * Settings. Both paths deserialize an AuthResult, let NavigationHelper.ActiveClientPermissions
 * decide whether the user has an active client, and return a LoginResult whose LoginFailure reason
 * tells the page to retry, start MFA or report no clients. MFA challenges arrive as an error whose
 * description is itself JSON, unpacked into Util.Instance.MFAResponseData. StringMaskConverter is
 * a separate binding helper that hides half of a string.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using BrideLor.Services.Factory;
using BrideLor.Services;
using System.Collections.Generic;
using Newtonsoft.Json;
using BrideLor.Authentication;
using BrideLor.Configuration;
using System.Reflection;
using FFImageLoading;
using FFImageLoading.Config;
using Telerik.XamarinForms.DataControlsInternal;
using System.Linq;
using AppCenterLogger = Microsoft.AppCenter.Crashes.Crashes;
using AppCenterAnalytics = Microsoft.AppCenter.Analytics.Analytics;
using BrideLor.ViewModels.Dashboard;

namespace BrideLor
{
    /// <summary>
    /// Says why a login failed. ErrorCode and ErrorDescription are filled only for
    /// InvalidCredentials results, copied from the server's error response.
    /// </summary>
    public class LoginFailure
    {
        public LoginFailureReason FailureReason { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorDescription { get; set; }        
    }

    public class LoginViewModel
    {
        private readonly INavigation _navigation;
        /// <summary>
        /// Resolved from the platform DependencyService; SSOLoginUser calls it with ?. so a missing
        /// implementation does not throw.
        /// </summary>
        private readonly IActivityIndicator _activityIndicator;
        /// <summary>
        /// In LoginUser, a username that starts with either prefix or ends with the email suffix,
        /// compared in lower case, marks the user as internal.
        /// </summary>
        private const string InternalUserDomainBackSlash = "pccin\\";
        private const string InternalUserDomainForwardSlash = "pccin/";
        private const string InternalUserDomainEmail = "@corp.example";
        private readonly DashboardContext _dashboardContext;

        /// <summary>
        /// A copy of the permissions held in Util.Instance at construction. LoginUser later
        /// replaces Util.Instance.AccessPermissions but leaves this field as it was.
        /// </summary>
        private AuthorizedAccess _accessPermissions;

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool RememberMe { get; set; }

        /// <summary>
        /// Registers its DashboardContext globally before anything else, then pre-fills the user
        /// name from the remember-me settings.
        /// </summary>
        public LoginViewModel(INavigation navigation)
        {
            _dashboardContext = new DashboardContext(this);
            Util.Instance.DashboardContext = _dashboardContext;

            _accessPermissions = Util.Instance.AccessPermissions;
            _navigation = navigation;
            _activityIndicator = DependencyService.Get<IActivityIndicator>();
            LoadRememberMeData();
        }

        /// <summary>
        /// Called at the start of every LoginUser. It always saves the checkbox state, but only
        /// updates the stored name and UsernameChanged when the box is checked.
        /// </summary>
        private void SaveRememberMeData()
        {
            Settings.RememberMe = RememberMe;
            if (RememberMe) {
                // True only if a name was stored before and differs exactly, case-sensitively,
                // from the typed one. A stored "ann" with a typed "Ann" gives true; nothing stored
                // gives false.
                Util.Instance.UsernameChanged = !string.IsNullOrEmpty(Settings.UserName) && Settings.UserName != UserName;

                Settings.UserName = UserName;
            }
        }

        /// <summary>
        /// Leaves UserName and RememberMe at their defaults unless remember-me was saved.
        /// </summary>
        private void LoadRememberMeData()
        {
            if (!Settings.RememberMe)
            {
                return;
            }

            UserName = Settings.UserName;
            RememberMe = true;
        }
         
        /// <summary>
        /// Does nothing when no client is selected, so the id stored earlier is kept.
        /// </summary>
        public static void SaveLastUsedClientIdData()
        {
            if (Util.Instance.SelectedClient != null)
            {
                Settings.LastUsedClientId = Util.Instance.SelectedClient.ClientId;
            }
        }

        /// <summary>
        /// When isPasswordAuthenticate is false, this is a fingerprint login that sends the stored
        /// refresh token instead of relying on the password.
        /// </summary>
        public async Task<LoginResult> LoginUser(bool isPasswordAuthenticate)
        {
            try
            {
                SaveRememberMeData();
                // Worked out from the typed name even on fingerprint logins. A blank name is never
                // internal.
                Util.Instance.IsInternalUser = !string.IsNullOrWhiteSpace(UserName) && (UserName.ToLower().StartsWith(InternalUserDomainBackSlash) || UserName.ToLower().StartsWith(InternalUserDomainForwardSlash) || UserName.ToLower().EndsWith(InternalUserDomainEmail));

                IAuthenticationV1 authenticationService = ServiceFactory.CreateAuthenticationService();
                AuthResult auth = new AuthResult();

                if (isPasswordAuthenticate)
                {
                    Dictionary<string, string> attribute = new Dictionary<string, string>
                    {
                        { "UsernameEntered", UserName }
                     };

                    Logger.TrackEvent("Login with credentials", attribute);
                }

                string sessionId = null;

                // A stored MFA session id is sent only when remember-device is on and the stored
                // MFA user matches the typed name, ignoring case, so another user's session is
                // never sent.
                if (Settings.RememberDeviceForMFA && !string.IsNullOrEmpty(Settings.UsernameForMFA) && !string.IsNullOrEmpty(UserName) && Settings.UsernameForMFA.ToLower() == UserName.ToLower())
                {
                    sessionId = Settings.SessionIdForMFA;

                    Dictionary<string, string> attributes = new Dictionary<string, string>
                    {
                        { "RememberDeviceForMFA", string.Format("{0}", Settings.RememberDeviceForMFA) },
                        { "UserNameforMFA", Settings.UsernameForMFA }
                     };

                    Logger.TrackEvent("MFA Login", attributes);
                }

                // Built for both modes; the fingerprint branch adds the refresh token afterwards.
                var requestUserData = new PasswordTokenRequestModel(UserName, Password, sessionId, Settings.LastUsedClientId);

                if (!isPasswordAuthenticate)
                {
                    Logger.TrackEvent("Using Finger Print for authentication");

                    // With no stored token, the method returns ExpiredFPToken before any network
                    // call, after remember-me has already been saved above.
                    if (Settings.RefreshTokenForFP == null)
                    {
                        return new LoginResult
                        {
                            Success = false,
                            FailureInfo = new LoginFailure
                            {
                                FailureReason = LoginFailureReason.ExpiredFPToken,
                            }
                        };
                    }

                    requestUserData.RefreshToken = Settings.RefreshTokenForFP;

                    var userName = Settings.UsernameForFP;

                    if (!string.IsNullOrEmpty(userName))
                    {
                        // When a username was saved for fingerprint login, it replaces the current
                        // username.
                        Util.Instance.CurrentUsername = userName;
                    }
                }

                // The second argument is true only when the request carries a nonzero preferred
                // client id.
                var response = await authenticationService.GetAuthentication(requestUserData, requestUserData.PreferredClientId != 0, isPasswordAuthenticate);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var strResponse = await response.Content.ReadAsStringAsync();

                    auth = JsonConvert.DeserializeObject<AuthResult>(strResponse);
                    var assembly = typeof(EmbeddedResource).GetTypeInfo().Assembly;
                    // The parsed result is published before IsSuccess is checked, so
                    // Util.Instance.AuthResult is also set on rejected and MFA answers.
                    Util.Instance.AuthResult = auth;

                    if (auth.IsSuccess)
                    {
                        // A success resets the counter that is used below to drop a stale MFA
                        // session.
                        Settings.LoginFailureUsingSessionIdCount = 0;

                        // If ActiveClientPermissions reports failure, even an accepted login
                        // returns NoActiveClients, and that method's own failure details are
                        // dropped.
                        LoginResult result = await NavigationHelper.ActiveClientPermissions(auth);

                        if (result.Success)
                        {
                            Logger.TrackEvent("User Logged In");

                            // The fingerprint refresh token is stored only when remember-me is on
                            // and the typed name matches the one stored before.
                            if (!Util.Instance.UsernameChanged && Settings.RememberMe)
                            {
                                ResourceHandler.StoreKeyValuePair("RefreshTokenForFP", Util.Instance?.AuthResult?.Access_Token?.RefreshToken);
                            }

                            Settings.LastUsedClientId = auth.CurrentClientId;
                            Settings.LastLoginInfo = auth.UserInfo.UserId;

                            Util.Instance.UserInfo = auth.UserInfo;
                            Util.Instance.ValidSession = true;
                            Util.Instance.NewTimeOffRequests = null;
                            Util.Instance.RemovedTimeOffRequests = null;
                            // Privileges come from the first ClientPrivileges entry.
                            // SelectedClient is the active client with the returned
                            // CurrentClientId, or null if none matches.
                            Util.Instance.AccessPermissions = auth.ClientPrivileges[0].AuthorizedAccess;
                            Util.Instance.ActiveClients = auth.ActiveClients.ToList();
                            Util.Instance.SelectedClient = auth.ActiveClients.Where(c => c.ClientId == auth.CurrentClientId).FirstOrDefault();
                            // Image loading is set up again on every successful login, using a
                            // client built from the returned PictureKey.
                            ImageService.Instance.Initialize(new FFImageLoading.Config.Configuration() { HttpClient = ZallariaApiHttpClient.CreateAuthenticatedClientForProfileImage(Util.Instance.AuthResult.PictureKey) });

                            if (Util.Instance.AuthResult != null)
                            {
                                Logger.LogUserInfo();
                            }
                        }
                        else
                        {
                            return new LoginResult
                            {
                                Success = false,                                
                                FailureInfo = new LoginFailure
                                {
                                    FailureReason = LoginFailureReason.NoActiveClients,
                                }
                            };
                        }

                        return result;
                    }

                    // For an MFA challenge, ErrorDescription holds a JSON object. It is parsed
                    // into MFAResponseDetails and copied field by field into a new MFAResponse,
                    // which is stored globally and returned in the result.
                    if (auth.RequiredMFA)
                    {
                        Dictionary<string, string> attribute = new Dictionary<string, string>
                            {
                                { "UserName", UserName }
                            };

                        Logger.TrackEvent("User Has MultiFactorAuthentication", attribute);

                        var tempError = auth.ErrorResponse;
                        var tempErrorDes = JsonConvert.DeserializeObject<MFAResponseDetails>(auth.ErrorResponse.ErrorDescription);

                        var tempData = new MFAResponse();

                        var tempData2 = new MFAResponseDetails
                        {
                            EmailAddress = tempErrorDes.EmailAddress,
                            MFAProcess = tempErrorDes.MFAProcess,
                            PendingEmailAddress = tempErrorDes.PendingEmailAddress,
                            SessionId = tempErrorDes.SessionId,
                            PhoneNumbers = tempErrorDes.PhoneNumbers,
                            HasGoogleAuthEnabled = tempErrorDes.HasGoogleAuthEnabled
                        };

                        tempData.Error = tempError.Error;
                        tempData.ErrorDescription = tempData2;

                        Util.Instance.MFAResponseData = tempData;
                        LoginResult result = new LoginResult
                        {
                            Success = false,
                            FailureInfo = new LoginFailure
                            {
                                FailureReason = LoginFailureReason.MFAFailure
                            },
                            MFAResponse = tempData
                        };
                        return result;
                    }
                    else
                    {
                        // Any other rejection removes the fingerprint token, so later fingerprint
                        // attempts return ExpiredFPToken until a token is stored again.
                        Settings.RefreshTokenForFP = null;
                        Settings.LoginFailureUsingSessionIdCount++;

                        Dictionary<string, string> attribute = new Dictionary<string, string>
                        {
                            { "ErrorCode", auth.ErrorResponse.ErrorCode }
                        };

                        Logger.TrackEvent("Authentication Failed", attribute);

                        // SessionID only works once, so doing a second check in a case such as when User has 2FA but
                        // remember this device is stuck on True, we clear the SessionID after working.
                        if (Settings.LoginFailureUsingSessionIdCount > 1)
                        {
                            // Starting from 0, the first rejection makes the count 1 and a second
                            // rejection with no success between makes it 2. That clears the stored
                            // MFA session and user and restarts the count.
                            Settings.SessionIdForMFA = null;
                            Settings.UsernameForMFA = null;
                            Settings.LoginFailureUsingSessionIdCount = 0;
                            Logger.TrackEvent("MFA SessionID Cleared");
                        }                        

                        return new LoginResult
                        {
                            Success = false,
                            FailureInfo = new LoginFailure
                            {
                                FailureReason = LoginFailureReason.InvalidCredentials,
                                ErrorCode = auth.ErrorResponse.ErrorCode,
                                ErrorDescription = auth.ErrorResponse.ErrorDescription,
                            }
                        };
                    }
                }
                else
                {
                    // A non-OK HTTP status gives no parsed detail, so it maps to UnknownFailure.
                    return new LoginResult
                    {
                        Success = false,
                        FailureInfo = new LoginFailure
                        {
                            FailureReason = LoginFailureReason.UnknownFailure
                        }
                    };
                }
            }
            catch (AppNetworkError e)
            {
                // A network error shows a connection alert. Other exceptions below only log and
                // return UnknownFailure.
                Logger.ReportException(e);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                return new LoginResult
                {
                    Success = false,
                    FailureInfo = new LoginFailure
                    {
                        FailureReason = LoginFailureReason.UnknownFailure
                    }
                };
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return new LoginResult
                {
                    Success = false,
                    FailureInfo = new LoginFailure
                    {
                        FailureReason = LoginFailureReason.UnknownFailure
                    }
                };
            }
        }

        /// <summary>
        /// When the JSON object has a non-blank Message field, that text is returned; otherwise the
        /// input comes back unchanged. For example, {"Message":"inner"} gives "inner".
        /// </summary>
        private string ParsePossibleMessageInMessage(string origResponse)
        {
            // Test if there is an object within the json
            var messageInResponse = JsonConvert.DeserializeObject<MessageInResponse>(origResponse);
            if (string.IsNullOrWhiteSpace(messageInResponse.Message))
            {
                return origResponse;
            }
            else
            {
                return messageInResponse.Message;
            }
        }

        // This method is used for SSO Authentication
        public async Task<LoginResult> SSOLoginUser(string ssoResponse)
        {
            try
            {
                _activityIndicator?.ShowActivityIndicator();
                string temp = FormatSSOResponse(ssoResponse);
                // Sometimes in PP and Alpha the response comes in a JSON Message: OBJECT and this line handles that.
                temp = ParsePossibleMessageInMessage(temp);

                var ssoResult = JsonConvert.DeserializeObject<SSOAuthResult>(temp);

                // Any non-empty Error is handled as an MFA challenge, and ErrorDescription is
                // parsed as MFA details. A description that is not such JSON throws, which ends as
                // UnknownFailure.
                if (!string.IsNullOrEmpty(ssoResult.Error))
                {
                    Logger.TrackEvent("User Has MultiFactorAuthentication");

                    var tempError = ssoResult;
                    var tempErrorDes = JsonConvert.DeserializeObject<MFAResponseDetails>(ssoResult.ErrorDescription);

                    var tempData = new MFAResponse();

                    var tempData2 = new MFAResponseDetails
                    {
                        EmailAddress = tempErrorDes.EmailAddress,
                        MFAProcess = tempErrorDes.MFAProcess,
                        PendingEmailAddress = tempErrorDes.PendingEmailAddress,
                        SessionId = tempErrorDes.SessionId,
                        PhoneNumbers = tempErrorDes.PhoneNumbers,
                        HasGoogleAuthEnabled = tempErrorDes.HasGoogleAuthEnabled
                    };

                    tempData.Error = tempError.Error;
                    tempData.ErrorDescription = tempData2;

                    Util.Instance.MFAResponseData = tempData;
                    LoginResult result = new LoginResult
                    {
                        Success = false,
                        FailureInfo = new LoginFailure
                        {
                            FailureReason = LoginFailureReason.MFAFailure
                        },
                        MFAResponse = tempData
                    };
                    return result;
                }

                // The request carries the SSO refresh token and the last used client id. The
                // access token is sent as a bearer header after the TokenEncrypt rotation.
                var requestUserData = new SSOUserInfoRequestModel(ssoResult.RefreshToken, Settings.LastUsedClientId);
                // The header is added only to this client instance, which is then handed to the
                // user info service.
                var httpClient = ZallariaApiHttpClient.CreateVanilla();
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + TokenEncrypt(ssoResult.AccessToken));

                var authorizedUserInfoService = ServiceFactory.CreateAuthorizedUserInfoService(httpClient);

                AuthResult auth = new AuthResult();

                var responseTokenResults = await authorizedUserInfoService.GetAuthorizedUserInfo(requestUserData);

                if (responseTokenResults.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var strResponse = await responseTokenResults.Content.ReadAsStringAsync();

                    auth = JsonConvert.DeserializeObject<AuthResult>(strResponse);

                    Util.Instance.AuthResult = auth;

                    if (auth.IsSuccess)
                    {
                        // When the service returns no access token, one is built from the SSO
                        // result, with the access token rotated the same way as in the header.
                        // Later code can then count on Access_Token being filled.
                        if (auth.Access_Token == null || auth.Access_Token.AccessToken == null)
                        {
                            var Access_Token = new AuthTokenResponse();
                            Access_Token.AccessToken = TokenEncrypt(ssoResult.AccessToken);
                            Access_Token.Issued = ssoResult.Issued;
                            Access_Token.Expires = ssoResult.Expires;
                            Access_Token.ExpiresIn = ssoResult.ExpiresIn;
                            Access_Token.RefreshToken = ssoResult.RefreshToken;
                            auth.Access_Token = Access_Token;
                        }

                        // From here on, success handling matches LoginUser, except that no
                        // fingerprint token is stored and the failure counter is not touched.
                        LoginResult result = await NavigationHelper.ActiveClientPermissions(auth);

                        if (result.Success)
                        {
                            Logger.TrackEvent("User Logged In with SSO");

                            Settings.LastUsedClientId = auth.CurrentClientId;
                            Settings.LastLoginInfo = auth.UserInfo.UserId;
                            Util.Instance.UserInfo = auth.UserInfo;
                            Util.Instance.ValidSession = true;
                            Util.Instance.NewTimeOffRequests = null;
                            Util.Instance.RemovedTimeOffRequests = null;
                            Util.Instance.AccessPermissions = auth.ClientPrivileges[0].AuthorizedAccess;
                            Util.Instance.ActiveClients = auth.ActiveClients.ToList();
                            Util.Instance.SelectedClient = auth.ActiveClients.Where(c => c.ClientId == auth.CurrentClientId).FirstOrDefault();
                            ImageService.Instance.Initialize(new FFImageLoading.Config.Configuration() { HttpClient = ZallariaApiHttpClient.CreateAuthenticatedClientForProfileImage(Util.Instance.AuthResult.PictureKey) });

                            if (Util.Instance.AuthResult != null)
                            {
                                Logger.LogUserInfo();
                            }
                        }
                        else
                        {
                            return new LoginResult
                            {
                                Success = false,
                                FailureInfo = new LoginFailure
                                {
                                    FailureReason = LoginFailureReason.NoActiveClients,
                                }
                            };
                        }

                        return result;
                    }
                    else
                    {
                        // A rejection returns InvalidCredentials with the server's error. Unlike
                        // LoginUser, it changes no Settings.
                        return new LoginResult
                        {
                            Success = false,
                            FailureInfo = new LoginFailure
                            {
                                FailureReason = LoginFailureReason.InvalidCredentials,
                                ErrorCode = auth.ErrorResponse.ErrorCode,
                                ErrorDescription = auth.ErrorResponse.ErrorDescription,
                            }
                        };
                    }
                }
                else
                {
                    return new LoginResult
                    {
                        Success = false,
                        FailureInfo = new LoginFailure
                        {
                            FailureReason = LoginFailureReason.UnknownFailure
                        }
                    };
                }
            }
            catch (AppNetworkError e)
            {
                Logger.ReportException(e);
                AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
                return new LoginResult
                {
                    Success = false,
                    FailureInfo = new LoginFailure
                    {
                        FailureReason = LoginFailureReason.UnknownFailure
                    }
                };
            }
            catch (Exception e)
            {
                Logger.ReportException(e);
                return new LoginResult
                {
                    Success = false,
                    FailureInfo = new LoginFailure
                    {
                        FailureReason = LoginFailureReason.UnknownFailure
                    }
                };
            }
        }

        /// <summary>
        /// Returns the text between the first '&gt;' and the next '&lt;':
        /// "&lt;string&gt;abc&lt;/string&gt;" gives "abc". Input without a '&gt;' raises
        /// IndexOutOfRangeException, which SSOLoginUser turns into UnknownFailure.
        /// </summary>
        public string FormatSSOResponse(string ssoResponse)
        {
            return ssoResponse.Split('>')[1].Split('<')[0];
        }

        /// <summary>
        /// Moves the first ten characters to the end: "ABCDEFGHIJklm" becomes "klmABCDEFGHIJ". A
        /// token of ten characters or fewer gives an empty string.
        /// </summary>
        public static string TokenEncrypt(string token)
        {
            var split = string.Empty;

            if (token.Length > 10)
            {
                split = token.Substring(10) + token.Substring(0, 10);
            }

            return split;
        }
    }

    /// <summary>
    /// Binding converter that replaces the first half of a value's text with asterisks. The half is
    /// the length divided by 2, rounded down, so "123456" shows "***456" and "12345" shows "**345".
    /// </summary>
    public class StringMaskConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();

            string maskStr = new string('*', str.Length / 2);

            return string.Format("{0}{1}", maskStr, str.Substring(str.Length / 2));
        }

        /// <summary>
        /// Works one way only: converting back throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
