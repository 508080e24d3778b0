namespace BrideLor {
    /// <summary>
    /// Represents the different phone statuses
    /// </summary>
    enum PhoneStatus {
        /// <summary>
        /// Represents a phone slot without a phone number
        /// </summary>
        Empty,
        /// <summary>
        /// Represents a valid phone slot
        /// </summary>
        Good,
        /// <summary>
        /// Represents an invalid phone slot
        /// </summary>
        Bad
    }
}
