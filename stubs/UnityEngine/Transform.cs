// Stand-in for Unity's Transform: local position, Euler angles and scale under a parent, composed
// into world values. Local Euler angles are kept as given, each read back in [0, 360).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        Vector3 localEuler;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount => children.Count;

        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360)); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? Quaternion.Euler(localEuler) : parent.rotation * Quaternion.Euler(localEuler); }
            set { localEulerAngles = (parent == null ? value : Quaternion.Inverse(parent.rotation) * value).eulerAngles; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEuler : rotation.eulerAngles; }
            set
            {
                if (parent == null)
                {
                    localEulerAngles = value;
                }
                else
                {
                    rotation = Quaternion.Euler(value);
                }
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                Vector3 local = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only world position and rotation are restored; localScale is left as it was, so
            // world scale changes under a scaled parent, whereas Unity also adjusts the local
            // scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // Adds the angles to the local Euler angles and ignores relativeTo, whereas Unity
            // composes the rotations, so the results differ once more than one axis turns.
            localEulerAngles = localEuler + eulers;
        }

        // Turns forward (+Z) towards the target, with no roll.
        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            eulerAngles = new Vector3(-MathF.Asin(direction.y / direction.magnitude), MathF.Atan2(direction.x, direction.z), 0) * Mathf.Rad2Deg;
        }

        internal override Component Copy(GameObject to)
        {
            Transform copy = (Transform)base.Copy(to);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public enum Space
    {
        Self = 1
    }
}
