namespace GoogleARCore
{
    /// <summary>
    /// The filter for querying for <c>Trackable</c>s.
    /// </summary>
    public enum TrackableQueryFilter
    {
        /// <summary>
        /// Used to query for all <c>Trackable</c>s.
        /// </summary>
        All = 0,

        /// <summary>
        /// Used to query for the <c>Trackable</c>s that have been added in the current update.
        /// </summary>
        New = 1,

        /// <summary>
        /// Used to query for the <c>Trackable</c>s that have been updated in the current update.
        /// </summary>
        Updated = 2
    }
}
