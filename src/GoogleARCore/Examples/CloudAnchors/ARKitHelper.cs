/*
 * Raycasting always reports no hit with a default pose, and setting the world origin does nothing.
 * Anchor creation builds a new GameObject named "User Anchor" at the given pose and returns its
 * Transform as the anchor component.
 */
using UnityEngine;

namespace GoogleARCore.Examples.CloudAnchors
{
    public class ARKitHelper
    {
        public ARKitHelper()
        {
        }

        public bool RaycastPlane(Camera camera, float x, float y, out Pose hitPose)
        {
            hitPose = new Pose();
            return false;
        }

        public Component CreateAnchor(Pose pose)
        {
            GameObject anchorGameObject = new GameObject("User Anchor");
            var anchorComponent = anchorGameObject.transform;
            anchorGameObject.transform.position = pose.position;
            anchorGameObject.transform.rotation = pose.rotation;

            return anchorComponent;
        }

        public void SetWorldOrigin(Transform transform)
        {
        }
    }
}
