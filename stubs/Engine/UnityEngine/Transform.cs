// Stand-in for UnityEngine.Transform (Unity 4.6): the hierarchy (parent, children, Find with '/' paths, sibling order)
// and the pose: local position, rotation and scale, composed with the parents' into world values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;

        // Setting the parent keeps the world pose: position, rotation, and the scale divided by the new parent's.
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform is not null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is not null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p is null ? scale : Divide(scale, p.lossyScale);
            }
            Player.RefreshTree(gameObject);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform is not null) t = t.parentTransform;
                return t;
            }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parentTransform is null ? localScl : Multiply(parentTransform.lossyScale, localScl); } }

        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * Multiply(localScl, p);
            return parentTransform is null ? q : parentTransform.TransformPoint(q);
        }

        /// <summary>
        /// Internal here, whereas Unity's Transform.InverseTransformPoint is public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTransform is null ? p : parentTransform.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (q - localPos), localScl);
        }

        static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

        // Paths like "DialogBox/Dialog2/click"; inactive children are found too; null when nothing matches.
        public Transform Find(string name) { return FindPath(this, name.Split('/'), 0, false); }
        public Transform FindChild(string name) { return Find(name); }

        internal static Transform FindPath(Transform t, string[] path, int index, bool activeOnly)
        {
            if (index == path.Length) return t;
            foreach (Transform child in t.children)
            {
                if (child.gameObject.name != path[index] || activeOnly && !child.gameObject.active) continue;
                Transform found = FindPath(child, path, index + 1, activeOnly);
                if (found is not null) return found;
            }
            return null;
        }

        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is here, whereas in Unity SetSiblingIndex also
            // reorders root objects among the scene's roots.
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Clamp(index, 0, parentTransform.children.Count), this);
        }

        // Takes the place of the object's old Transform (AddComponent<RectTransform>()).
        internal void Replace(Transform old)
        {
            localPos = old.localPos;
            localRot = old.localRot;
            localScl = old.localScl;
            children = old.children;
            foreach (Transform child in children) child.parentTransform = this;
            parentTransform = old.parentTransform;
            if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            old.destroyed = true;
        }
    }
}
