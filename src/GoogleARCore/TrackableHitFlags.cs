namespace GoogleARCore
{
    using System;

    /// <summary>
    /// Defines flags that set various filters in the hit test.
    /// </summary>
    [Flags]
    public enum TrackableHitFlags
    {
        /// <summary>
        /// A default hit result filter.
        /// </summary>
        None = 0,

        /// <summary>
        /// Return plane hits when the ray intersects inside plane geometry (and also when Unity see the
        /// plane as a single point).
        /// </summary>
        PlaneWithinPolygon = 1,

        /// <summary>
        /// Return plane hits when the ray intersects inside or wherever Unity renders the plane.
        /// </summary>
        PlaneWithinBounds = 2,

        /// <summary>
        /// Return plane hits when the ray intersects inside plane geometry (no matter how Unity see plane)
        /// with unlimited distance.
        /// </summary>
        PlaneWithinInfinity = 4,

        /// <summary>
        /// Return hits on the closest feature point to the hit that Unity considers along with the normal
        /// at that feature point.
        /// </summary>
        FeaturePoint = 8,

        /// <summary>
        /// Return hits on the closest feature point to the hit that Unity considers along with the normal
        /// ray from that feature point to the ray's closest point to the feature point.
        /// </summary>
        FeaturePointWithSurfaceNormal = 16,

        /// <summary>
        /// Return hits on feature points with surface normals. Return plane hits from detected planes when the
        /// ray intersects inside the plane geometry (and also when Unity sees the plane as a single point).
        /// </summary>
        Default = PlaneWithinPolygon | FeaturePointWithSurfaceNormal,
    }
}
