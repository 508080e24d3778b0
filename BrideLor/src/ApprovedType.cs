namespace BrideLor
{
    /// <summary>
    /// Represents the different types of approval status.
    /// </summary>
    public enum ApprovedType
    {
        /// <summary>
        /// The approved state is 'Waiting'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Waiting,
        /// <summary>
        /// The approved state is 'Approved'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Approved,
        /// <summary>
        /// The approved state is 'Denied'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Denied
    }
}
