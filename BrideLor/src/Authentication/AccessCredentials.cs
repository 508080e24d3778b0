/*
 * Holds an access token, a refresh token and an expiry, and converts them to and from an
 * Xamarin.Auth Account that stores all three as strings in its properties. The secure repository
 * persists that Account. The maintainer reads the time left to choose between using the token,
 * refreshing it and ending the session.
 */
using System;
using System.Collections.Generic;
using Xamarin.Auth;

namespace BrideLor.Authentication
{
    public class AccessCredentials : IAccessCredentials
    {
        public AccessCredentials(string accessToken, string refreshToken, DateTimeOffset expires)
        {
            // Null tokens are rejected, so FromAccount throws when either stored value is null.
            // The expiry is not checked, so a past date is accepted.
            if (accessToken == null) { throw new ArgumentNullException(nameof(accessToken)); }
            if (refreshToken == null) { throw new ArgumentNullException(nameof(refreshToken)); }

            AccessToken = accessToken;
            RefreshToken = refreshToken;
            Expires = expires;
        }

        public string AccessToken { get; }

        public string RefreshToken { get; }

        public DateTimeOffset Expires { get; }

        public static AccessCredentials FromAccount(Account account)
        {
            var properties = account.Properties;
            DateTimeOffset expires = DateTimeOffset.Now;
            // If the stored text fails to parse, TryParse overwrites expires with default (year
            // 1), so the credentials count as long expired rather than expiring now.
            DateTimeOffset.TryParse(properties["Expires"], out expires);
            return new AccessCredentials(properties["AccessToken"], properties["RefreshToken"], expires);
        }

        public TimeSpan GetTimeToExpiration()
        {
            // Negative once expired. Example: Expires 10:00 and now 09:57 gives 3 minutes.
            return Expires - DateTimeOffset.Now;
        }

        public Account ToAccount()
        {
            // Expires is written in the current culture's default format, which TryParse in
            // FromAccount reads back under that same culture.
            var properties = new Dictionary<string, string>
            {
                {"AccessToken", AccessToken},
                {"RefreshToken", RefreshToken},
                {"Expires", Expires.ToString()}
            };
            return new Account("User", properties);
        }
    }
}
