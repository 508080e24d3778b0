namespace BrideLor {
    /// <summary>
    /// Represents the reason the login call failed.
    /// </summary>
    public enum LoginFailureReason {
        /// <summary>
        /// The reason the login call failed is unknown.
        /// </summary>
        UnknownFailure,
        /// <summary>
        /// The reason the login call failed is due to 'Invalid credentials'.
        /// </summary>
        InvalidCredentials,
        /// <summary>
        /// The reason the login call failed is due to 'No active clients'.
        /// </summary>
        NoActiveClients,
        /// <summary>
        /// The reason the login call failed is due to 'No clients with mobile access'.
        /// </summary>
        NoClientsWithMobileAccess,
        /// <summary>
        /// The reason the login call failed is due to 'MFA failure'.
        /// </summary>
        MFAFailure,
        /// <summary>
        /// The reason the login call failed is due to 'Expired fingerprint token'.
        /// </summary>
        ExpiredFPToken
    }
}
