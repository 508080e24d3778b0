/*
 * Keeps, replaces or clears the current credentials and supplies an access token asynchronously; T
 * is contravariant, so a maintainer of a base type also accepts derived credentials.
 */
using System.Threading.Tasks;

namespace BrideLor.Authentication
{
    interface IAccessCredentialsMaintainer<in T>
    {
        void UpdateCredentials(T credentials);
        void ClearCredentials();

        Task<string> GetAccessTokenAsync();
    }
}
