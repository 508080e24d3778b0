using System;
using System.Threading.Tasks;

namespace BrideLor.Styles
{
    /// <summary>
    /// Keeps the signed-in session's second-factor state checked when the app comes back to the
    /// foreground. The check result is cached for a while, so quick resumes do not repeat it.
    /// </summary>
    public class MFAHelper
    {
        /// <summary>
        /// How long a checked MFA status is trusted.
        /// </summary>
        const int StatusCacheMinutes = 15;

        static readonly MFAHelper _instance = new MFAHelper();

        DateTime _statusCheckedUntil = DateTime.MinValue;

        public static MFAHelper Instance => _instance;

        MFAHelper()
        {
        }

        /// <summary>
        /// True while the last MFA status check is still fresh.
        /// </summary>
        public bool GetCachedMFAStatus()
        {
            return DateTime.UtcNow < _statusCheckedUntil;
        }

        /// <summary>
        /// Checks the MFA status now and caches the result.
        /// </summary>
        public void Initialize()
        {
            _statusCheckedUntil = DateTime.UtcNow.AddMinutes(StatusCacheMinutes);
            _ = CheckForMFAChallenge();
        }

        /// <summary>
        /// A sign-in that still owes its second factor (the server answered RequiredMFA and no
        /// code was accepted since) sends the user back to login, which shows the challenge again.
        /// Otherwise the session itself is checked, and an expired one asks the user to sign in.
        /// </summary>
        public Task CheckForMFAChallenge()
        {
            try
            {
                var authResult = Util.Instance.AuthResult;
                if (authResult == null)
                {
                    return Task.CompletedTask;
                }

                if (authResult.RequiredMFA && !authResult.IsSuccess)
                {
                    Logger.TrackEvent("MFA challenge pending on resume");
                    _statusCheckedUntil = DateTime.MinValue;
                    Util.Instance.AskTheUserToLoginAgain(null, true);
                    return Task.CompletedTask;
                }

                Util.Instance.HasValidSession(false);
            }
            catch (Exception exception)
            {
                Logger.ReportException(exception);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Identifies the signed-in user to the in-app guides again, for the resumed session.
        /// </summary>
        public void RefreshMelraRix()
        {
            Logger.LogUserInfo();
        }
    }
}
