/*
 * Requests push-notification registration and reports whether the device allows notifications.
 */
using System.Threading.Tasks;

namespace BrideLor
{
    public interface IPushNotifications
    {
        Task<bool> RegisterForNotifications();
        bool AreDeviceLevelNotificationsAllowed();
    }
}
