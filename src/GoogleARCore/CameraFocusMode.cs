/*
 * Two camera focus modes, Fixed as 0 and Auto as 1.
 */
namespace GoogleARCore
{
    public enum CameraFocusMode
    {

        Fixed = 0,


        Auto = 1,
    }
}
