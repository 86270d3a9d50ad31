namespace GoogleARCore
{
    /// <summary>
    /// Provides the set of valid values for the state of ARCore's light
    /// estimation system.
    /// </summary>
    public enum LightEstimateState
    {
        /// <summary>
        /// NotValid is 0, so a default-initialized state reads as not valid.
        /// </summary>
        NotValid = 0,
        Valid = 1,
    }
}
