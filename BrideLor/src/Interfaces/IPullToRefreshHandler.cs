namespace BrideLor.Interfaces
{
    /// <summary>
    /// Represents a pull to refresh handler abstraction.
    /// </summary>
    public interface IPullToRefreshHandler
    {
        /// <summary>
        /// True if pull to refresh handler is currently refreshing, otherwise false.
        /// </summary>
        bool IsCurrentlyRefreshing { get; }

        /// <summary>
        /// End the pull to refresh.
        /// </summary>
        void EndPullToRefresh();
    }
}
