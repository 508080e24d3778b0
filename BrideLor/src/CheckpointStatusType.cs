namespace BrideLor
{
    /// <summary>
    /// The status of a checkpoint.
    /// </summary>
    public enum CheckpointStatusType
    {
        /// <summary>
        /// Undefined status.
        /// </summary>
        None,
        /// <summary>
        /// Status is 'InProgress'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        InProgress,
        /// <summary>
        /// Status is 'Canceled'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Canceled,
        /// <summary>
        /// Status is 'Rejected'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Rejected,
        /// <summary>
        /// Status is 'Approved'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Approved,
        /// <summary>
        /// Status is 'NotificationOnly'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        NotificationOnly,
        /// <summary>
        /// Stuck state. When a checkpoint is causing an error in the backend processing.
        /// The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Stuck,
        /// <summary>
        /// Status is 'NotStarted'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        NotStarted,
        /// <summary>
        /// Status is 'Invalid'. The exact values for this enum cannot be changed since they are
        /// stored to a file format where existing files use the 0-based enum format.
        /// </summary>
        Invalid
    }
}
