namespace GoogleARCore
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// C# struct corresponding to Camera2's rational type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CameraMetadataRational
    {
        /// <summary>
        /// Sequential layout keeps Numerator before Denominator for marshalling; keep this field
        /// order.
        /// </summary>
        public int Numerator;
        public int Denominator;

    }
}
