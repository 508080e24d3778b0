/*
 * Maps a model of type T to a Xamarin.Auth Account and back.
 */
using Xamarin.Auth;

namespace BrideLor.Authentication
{
    interface IAccountConverter<T>
    {
        Account ToAccount(T item);
        T FromAccount(Account account);
    }
}
