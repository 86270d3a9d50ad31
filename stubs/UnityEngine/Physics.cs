// Stand-in for Unity's camera, physics and animation: a perspective camera (vertical field of view
// 60 degrees), colliders as axis-aligned boxes the size of their world scale, and animators that
// advance a named state's normalized time.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns whatever Camera FindObjectOfType finds and ignores tags, whereas Unity's
        /// Camera.main returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float perPixel = MathF.Tan(30 * Mathf.Deg2Rad) / (Screen.height / 2f);
            return new Ray(transform.position, transform.rotation * new Vector3((pos.x - Screen.width / 2f) * perPixel, (pos.y - Screen.height / 2f) * perPixel, 1));
        }
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest collider box in front of the ray's origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Player.Live<Collider>())
            {
                Vector3 centre = collider.transform.position;
                Vector3 size = collider.transform.lossyScale;
                // Because near starts at 0, a box that holds the ray's origin counts as hit at the
                // origin itself, whereas Unity's Raycast does not detect a collider the ray starts
                // inside.
                float near = 0;
                float far = nearest;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = (centre[axis] - Math.Abs(size[axis]) / 2 - ray.origin[axis]) / ray.direction[axis];
                    float high = (centre[axis] + Math.Abs(size[axis]) / 2 - ray.origin[axis]) / ray.direction[axis];
                    near = Math.Max(near, Math.Min(low, high));
                    far = Math.Min(far, Math.Max(low, high));
                }
                if (near <= far)
                {
                    nearest = near;
                    hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * near };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        string state;
        float normalizedTime;

        public float speed = 1;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }

        public void Update(float deltaTime)
        {
            normalizedTime += deltaTime * speed;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, normalizedTime);
        }
    }

    public record struct AnimatorStateInfo(string name, float normalizedTime)
    {
        public bool IsName(string name) => name == this.name;
    }
}
