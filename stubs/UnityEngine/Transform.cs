// Stand-in for Unity 4's UnityEngine.Transform: written from the game's calls and Unity's documented behaviour;
// not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        /// <summary>Setting it keeps the world position, rotation and (about) scale.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                SetParentLocal(value);
                position = p;
                rotation = r;
                Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
                localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        /// <summary>Re-parents without changing the local values.</summary>
        internal void SetParentLocal(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(localPos) : localPos; }
            set { localPos = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRot : localRot; }
            set { localRot = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        /// <summary>
        /// In Unity, eulerAngles can also be set. Here it is read-only.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 lossyScale
        {
            get { return parentT != null ? Vector3.Scale(parentT.lossyScale, localScl) : localScl; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT != null ? parentT.TransformPoint(inParent) : inParent;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentT != null ? parentT.InverseTransformPoint(p) : p;
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public int childCount { get { return children.Count; } }

        /// <summary>A direct child by name (inactive too), or a path "A/B" below this.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
            return false;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
