namespace BrideLor {
    /// <summary>
    /// Represents the different premium policy rule qualifier types
    /// </summary>
    public enum PremiumPolicyRuleQualifierType {
        /// <summary>
        /// Represents a Threshold type
        /// </summary>
        Threshold = 1,
        /// <summary>
        /// Represents a Percentage type.
        /// </summary>
        Percentage = 2,
    }
}
