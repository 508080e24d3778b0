/*
 * Persists one item of T as an account in the platform's AccountStore, converting it through the
 * given IAccountConverter. Get, set and delete all work on the accounts filed under the single
 * service id constant.
 */
using System.Linq;
using Xamarin.Auth;

namespace BrideLor.Authentication
{
    /// <summary>
    /// Credentials live in the AccountStore under the "ZallariaOAuth" service id. Reads expect at
    /// most one account there.
    /// </summary>
    class SecureTokenRepository<T> : ISecureTokenRepository<T>
    {
        const string ZallariaServiceId = "ZallariaOAuth";

        readonly AccountStore _accountStore;
        readonly IAccountConverter<T> _converter;

        public SecureTokenRepository(AccountStore accountStore, IAccountConverter<T> converter)
        {
            _accountStore = accountStore;
            _converter = converter;
        }

        public T GetAccessCredentialsOrDefault()
        {
            // SingleOrDefault throws if more than one account is stored under the id. With none it
            // yields null, so default(T) is returned, which is null for a class such as
            // AccessCredentials.
            var account = _accountStore.FindAccountsForService(ZallariaServiceId).SingleOrDefault();
            if (account == null) { return default(T); }

            return _converter.FromAccount(account);
        }

        public void SetAccessCredentials(T model)
        {
            var account = _converter.ToAccount(model);
            _accountStore.Save(account, ZallariaServiceId);
        }

        public void DeleteAccessCredentials()
        {
            // Deletes every account under the id, so a later get returns default(T).
            foreach (var account in _accountStore.FindAccountsForService(ZallariaServiceId))
            {
                _accountStore.Delete(account, ZallariaServiceId);
            }
        }
    }
}
