namespace BrideLor.Models.CompanyNews
{
    /// <summary>
    /// Possible Article Statuses.
    /// </summary>
    public enum ArticleStatus
    {
        /// <summary>
        /// Article has been deleted.
        /// </summary>
        Deleted,

        /// <summary>
        /// Article is published / live.
        /// </summary>
        Published,

        /// <summary>
        /// Article is scheduled.
        /// </summary>
        Scheduled,

        /// <summary>
        /// Article is expired.
        /// </summary>
        Expired,

        /// <summary>
        /// Article is a draft / unpublished.
        /// </summary>
        Draft
    }
}
