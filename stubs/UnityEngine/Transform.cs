// Stand-in for Unity's Transform: local position/rotation/scale with real math through the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos, scale = new Vector3(1, 1, 1);
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        /// <summary>
        /// Assigning parent keeps the world pose, as in Unity, but SetParent with its keepWorld
        /// choice is internal here rather than public.
        /// </summary>
        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// A plain component-wise product of scales, ignoring rotation, unlike Unity, whose
        /// lossyScale is taken from the world matrix.
        /// </summary>
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRot) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPos);
            return Divide(q, scale);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRot = localRot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        // Re-parents, keeping the world pose if asked; activity changes fire OnEnable/OnDisable; under a prefab it becomes prefab.
        internal void SetParent(Transform p, bool keepWorld)
        {
            Vector3 pos = position, s = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (keepWorld)
            {
                position = pos;
                rotation = rot;
                scale = p == null ? s : Divide(s, p.lossyScale);
            }
            if (p != null && p.gameObject.isAsset && !gameObject.isAsset) gameObject.MakeAsset();
            else if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
        }

        static Vector3 Divide(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
    }
}
