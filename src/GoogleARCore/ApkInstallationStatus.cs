namespace GoogleARCore
{
    /// <summary>
    /// Represents the progress of GoogleARCore APK installation from
    /// Session.RequestArCoreApkInstallation.
    /// </summary>
    public enum ApkInstallationStatus
    {
        /// <summary>
        /// Uninitialized value of the enum.
        /// </summary>
        Uninitialized = 0,

        /// <summary>
        /// The install / update process has been requested. Progress is still being
        /// made.
        /// </summary>
        Requested = 1,

        /// <summary>
        /// Install complete - ARCore is ready for use.
        /// </summary>
        Success = 100,

        /// <summary>
        /// The installation or update process had an error. The client application should re-try the
        /// install process with Session.RequestArCoreApkInstallation.
        /// </summary>
        Error = 200,

        /// <summary>
        /// The installation or update process had an error and the device is not compatible.
        /// </summary>
        ErrorDeviceNotCompatible = 201,

        /// <summary>
        /// The device's Android version is not supported. Deprecated, use ErrorDeviceNotCompatible instead.
        /// </summary>
        [System.Obsolete("Merged with ErrorDeviceNotCompatible. Use that instead.")]
        ErrorAndroidVersionNotSupported = 202,

        /// <summary>
        /// The user declined to install or update ARCore.
        /// </summary>
        ErrorUserDeclined = 203,
    }
}
