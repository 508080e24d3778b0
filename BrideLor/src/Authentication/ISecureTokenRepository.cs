/*
 * Stores, reads and deletes a single credentials model of type T.
 */
namespace BrideLor.Authentication
{
    public interface ISecureTokenRepository<T>
    {
        T GetAccessCredentialsOrDefault();
        void SetAccessCredentials(T model);
        void DeleteAccessCredentials();
    }
}
