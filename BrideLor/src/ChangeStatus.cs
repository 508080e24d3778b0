namespace BrideLor
{
    /// <summary>
    /// Represents the state of a data element.
    /// </summary>
    public enum ChangeStatus
    {
        /// <summary>
        /// The change status is 'None'. The exact values for this enum cannot be changed since they
        /// are stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        None,
        /// <summary>
        /// The change status is 'Added'. The exact values for this enum cannot be changed since they
        /// are stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Added,
        /// <summary>
        /// The change status is 'Modified'. The exact values for this enum cannot be changed since
        /// they are stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Modified,
        /// <summary>
        /// The change status is 'Deleted'. The exact values for this enum cannot be changed since
        /// they are stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Deleted
    }
}
