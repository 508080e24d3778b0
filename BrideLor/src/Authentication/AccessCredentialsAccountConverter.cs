/*
 * A single shared adapter lets the generic secure repository store AccessCredentials by passing
 * both directions on to the credentials' own ToAccount and FromAccount.
 */
using Xamarin.Auth;

namespace BrideLor.Authentication {
    class AccessCredentialsAccountConverter : IAccountConverter<AccessCredentials>
    {
        /// <summary>
        /// Private constructor, so Instance is the only object of this type.
        /// </summary>
        AccessCredentialsAccountConverter()
        {
        }

        public static readonly IAccountConverter<AccessCredentials> Instance = new AccessCredentialsAccountConverter();

        public Account ToAccount(AccessCredentials item)
        {
            return item.ToAccount();
        }

        public AccessCredentials FromAccount(Account account)
        {
            return AccessCredentials.FromAccount(account);
        }
    }
}
