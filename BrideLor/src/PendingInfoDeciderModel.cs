namespace BrideLor
{
    /// <summary>
    /// Sent with the "RefreshMyProfile" message after pending profile changes were cancelled:
    /// which parts were cancelled.
    /// </summary>
    public class PendingInfoDeciderModel
    {
        public bool CancelPersonalInfo { get; set; }

        public bool CancelContactInfo { get; set; }

        public bool CancelCheckpointInstanceResult { get; set; }
    }
}
