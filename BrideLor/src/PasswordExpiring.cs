/*
 * Decides whether to warn the user that their password will expire, and builds the warning text.
 * The constructor rejects a null AuthResult and runs Initialize at once, which sets ShouldPrompt
 * and PasswordExpiresInDays; both have private setters and are not changed afterwards. ToString
 * then formats a localized message from the stored day count.
 */
using System;
using BrideLor;
using Xamarin.Forms;

namespace BrideLor
{
        public class PasswordExpiring
        {
            /// <summary>
            /// Compared with the token's IdentityState after trimming and lowercasing, so case and
            /// surrounding spaces in the server value don't matter.
            /// </summary>
            const string PasswordIsExpiringIdentityState = "passwordwillbeexpiring";

            readonly AuthResult _authenticationResult;

            public PasswordExpiring(AuthResult authenticationResult)
            {
                if (authenticationResult == null)
                {
                    throw new ArgumentNullException(nameof(authenticationResult));
                }

                _authenticationResult = authenticationResult;

                Initialize();
            }

            public bool ShouldPrompt { get; private set; }
            public int PasswordExpiresInDays { get; private set; }

            public override string ToString()
            {
                var format = ResourceHandler.GetControlValue(MeaningfulErrorCodes.PasswordAboutToExpire);
                // Plural label for 0 or more than 1 day, singular otherwise: 1 gives lblDay, 3
                // gives lblDays, and a negative count also gets lblDay.
                var days = PasswordExpiresInDays > 1 || PasswordExpiresInDays == 0 ? ResourceHandler.GetControlValue("lblDays").ToLower() : ResourceHandler.GetControlValue("lblDay").ToLower();

                // The count and label are concatenated with no separator before being placed into
                // the format.
                return string.Format(format, $"{PasswordExpiresInDays}{days}");
            }

            void Initialize()
            {
                // A failed result, a missing token or a missing expiry count means no prompt, and
                // PasswordExpiresInDays stays 0.
                if (!_authenticationResult.IsSuccess
                    || _authenticationResult.Access_Token == null
                    || _authenticationResult.Access_Token.DaysTillPasswordExpiry == null)
                {
                    ShouldPrompt = false;
                    return;
                }

                if (string.IsNullOrWhiteSpace(_authenticationResult.Access_Token.IdentityState)
                    || _authenticationResult.Access_Token.IdentityState.Trim().ToLower() != PasswordIsExpiringIdentityState)
                {
                    ShouldPrompt = false;
                    return;
                }

                var passwordExpiresInDays = _authenticationResult.Access_Token.DaysTillPasswordExpiry.Value;
                var lastPromptedDateUtc = BrideLor.Settings.PasswordIsExpiringLastCheckedDate;

                // Limits the prompt to once per UTC day; this method only reads the stored date
                // and never updates it.
                if (lastPromptedDateUtc.Date == DateTime.UtcNow.Date)
                {
                    ShouldPrompt = false;
                    return;
                }

                ShouldPrompt = true;
                PasswordExpiresInDays = passwordExpiresInDays;
            }
        }
}
