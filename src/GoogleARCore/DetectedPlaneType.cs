namespace GoogleARCore
{
    /// <summary>
    /// Represents the type of a <c>DetectedPlane</c>.
    /// </summary>
    public enum DetectedPlaneType
    {
        /// <summary>
        /// Represents an Horizontal Plane which is facing in the same direction as gravity.
        /// </summary>
        HorizontalUpwardFacing = 0,

        /// <summary>
        /// Represents an Horizontal Plane which is facing in the opposite direction as gravity.
        /// </summary>
        HorizontalDownwardFacing = 1,

        /// <summary>
        /// Represents a Vertical Plane.
        /// </summary>
        Vertical = 2,
    }
}
