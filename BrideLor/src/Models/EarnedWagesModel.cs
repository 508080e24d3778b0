namespace BrideLor.Models

{
    /// <summary>
    /// Reply to an early wage access request. Fields bind by their C# names because none carries a
    /// JsonProperty.
    /// </summary>
    public class EarnedWagesResponseModel
    {
        public string ConnectLink { get; set; }

        public double Balance { get; set; }

        public string Status { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Outgoing early wage access request. DeviceType is sent as "Mobile" unless a caller overrides
    /// it.
    /// </summary>
    public class EarnedWagesRequestModel
    {
        /// <summary>
        /// Id assigned by EWA integration partner to reference the user
        /// </summary>
        public string UniqueUserId { get; set; }

        /// <summary>
        /// First name of the user
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Last name of the user
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Email address of the user
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Employer ID of the user to tie it back to the employer account
        /// </summary>
        public int EmployerID { get; set; }

        /// <summary>
        /// Device type for the EWA experience
        /// </summary>
        public string DeviceType { get; set; } = "Mobile";
    }
}
