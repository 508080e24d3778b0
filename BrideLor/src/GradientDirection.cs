namespace BrideLor
{
    /// <summary>
    /// The direction of a gradient.
    /// </summary>
    public enum GradientDirection
    {
        /// <summary>
        /// Represents a left to right gradient.
        /// </summary>
        LeftRight,
        /// <summary>
        /// Represents a top to bottom gradient.
        /// </summary>
        TopBottom
    }
}
