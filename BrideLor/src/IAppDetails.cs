/*
 * Supplies the running application's version as a string.
 */
namespace BrideLor
{
    public interface IAppDetails
    {
        string GetAppVersion();
    }
}
