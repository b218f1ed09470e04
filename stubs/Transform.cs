// Stand-in for the engine's Transform: a parent hierarchy in which children move and turn with their
// parent. Scale is kept but moves nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only World is defined in this stub, unlike Unity, whose Space also has Self.
    /// </summary>
    public enum Space
    {
        World,
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // Only position and rotation are restored after reparenting and localScale is left
            // unchanged, unlike Unity, which also adjusts local scale to keep the world scale.
            var worldPosition = position;
            var worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
        public void Rotate(Vector3 eulers, Space relativeTo) => rotation = Quaternion.Euler(eulers) * rotation;
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }
}
