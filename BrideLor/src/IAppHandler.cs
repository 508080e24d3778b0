using System.Threading.Tasks;

namespace BrideLor
{
    /// <summary>
    /// Handler for app-relaed activities.
    /// </summary>
    public interface IAppHandler
    {
        /// <summary>
        /// Check if an app is on the device and is installed.
        /// </summary>
        /// <param name="uri">The uri of the app.</param>
        /// <returns>True if the app is on the device and is installed.</returns>
        Task<bool> IsAppInstalled(string uri);

        /// <summary>
        /// Launch an app on the device - e.g. start the app.
        /// </summary>
        /// <param name="uri">The uri of the app.</param>
        /// <returns>True if in success.</returns>
        Task<bool> LaunchApp(string uri);
    }
}
