// Stand-in for the MK Glow Free image effect: a blank placeholder; the glow is a renderer's effect.
using UnityEngine;

namespace MK.Glow
{
    public class MKGlowFree : MonoBehaviour
    {
    }
}
