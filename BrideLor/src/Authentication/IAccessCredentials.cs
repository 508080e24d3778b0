/*
 * Access and refresh token pair that reports its time left before expiry and converts itself to a
 * Xamarin.Auth Account.
 */
using System;
using Xamarin.Auth;

namespace BrideLor.Authentication
{
    internal interface IAccessCredentials
    {
        string AccessToken { get; }
        string RefreshToken { get; }

        TimeSpan GetTimeToExpiration();
        Account ToAccount();
    }
}
