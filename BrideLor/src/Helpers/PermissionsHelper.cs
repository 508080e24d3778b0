using System.Threading.Tasks;
using BrideLor.Models;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace BrideLor.Helpers
{
    /// <summary>
    /// Device permission checks: the current status is read first, and the user is asked only
    /// when the permission is not granted yet.
    /// </summary>
    public static class PermissionsHelper
    {
        /// <summary>
        /// Returns the status after asking the user if needed.
        /// </summary>
        public static async Task<PermissionStatus> CheckPermissions(Permission permission)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            if (status != PermissionStatus.Granted)
            {
                status = await RequestPermission(permission, status);
            }

            return status;
        }

        /// <summary>
        /// Like CheckPermissions, and also tells whether the answer was given in this request
        /// (IsUpdatedNow). A permission denied earlier stays denied without a new prompt, so the
        /// caller can point the user to the device settings instead.
        /// </summary>
        public static async Task<DevicePermission> CheckDevicePermissions(Permission permission)
        {
            var devicePermission = new DevicePermission();
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            if (status != PermissionStatus.Granted)
            {
                var previousStatus = status;
                status = await RequestPermission(permission, status);
                devicePermission.IsUpdatedNow = status != previousStatus;
            }

            devicePermission.IsAllowed = status == PermissionStatus.Granted;
            return devicePermission;
        }

        static async Task<PermissionStatus> RequestPermission(Permission permission, PermissionStatus currentStatus)
        {
            var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
            return results != null && results.TryGetValue(permission, out var status) ? status : currentStatus;
        }
    }
}
