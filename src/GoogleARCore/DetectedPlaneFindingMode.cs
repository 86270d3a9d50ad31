namespace GoogleARCore
{
    /// <summary>
    /// Not a flags enum: Horizontal | Vertical is 2 | 3 = 3, which is Vertical, so use
    /// HorizontalAndVertical instead.
    /// </summary>
    public enum DetectedPlaneFindingMode
    {
        /// <summary>
        /// Disable detecting new planes.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Detect horizontal and vertical planes of any size.
        /// </summary>
        HorizontalAndVertical = 1,

        /// <summary>
        /// Detect horizontal planes only.
        /// </summary>
        Horizontal = 2,

        /// <summary>
        /// Detect vertical planes only.
        /// </summary>
        Vertical = 3,
    }
}
