namespace BrideLor.Models
{
    /// <summary>
    /// A model represents each device permission from the current device.
    /// </summary>
    public class DevicePermission
    {
        /// <summary>
        /// Both flags default to false, so a new instance reads as not allowed.
        /// </summary>
        public bool IsAllowed { get; set; }
        public bool IsUpdatedNow { get; set; }
    }
}
