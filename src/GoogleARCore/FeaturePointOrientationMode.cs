namespace GoogleARCore
{
    /// <summary>
    /// Defines how the hit pose orientation should be determined in a hit test
    /// against a <c>FeaturePoint</c>.
    /// </summary>
    public enum FeaturePointOrientationMode
    {
        /// <summary>
        /// Returns an identity quaternion.
        /// </summary>
        Identity = 0,

        /// <summary>
        /// Returns a quaternion describing the orientation of the estimated surface that
        /// contains the point.
        /// </summary>
        SurfaceNormal = 1,
    }
}
