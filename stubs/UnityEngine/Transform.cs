// Stand-in for Unity's Transform: the hierarchy (parents, children, sibling order, Find by name
// and path) and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public bool hasChanged { get; set; }

        public Vector3 localPosition { get => _localPosition; set { _localPosition = value; hasChanged = true; } }
        public Quaternion localRotation { get => _localRotation; set { _localRotation = value; hasChanged = true; } }
        public Vector3 localScale { get => _localScale; set { _localScale = value; hasChanged = true; } }

        public Vector3 position
        {
            get => parentTr == null ? _localPosition : parentTr.TransformPoint(_localPosition);
            set => localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTr == null ? _localRotation : parentTr.rotation * _localRotation;
            set => localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value;
        }
        public Vector3 lossyScale => parentTr == null ? _localScale : Vector3.Scale(parentTr.lossyScale, _localScale);

        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 TransformPoint(Vector3 p)
        {
            var world = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return parentTr == null ? world : parentTr.TransformPoint(world);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = parentTr == null ? p : parentTr.InverseTransformPoint(p);
            local = Quaternion.Inverse(_localRotation) * (local - _localPosition);
            return new Vector3(Div(local.x, _localScale.x), Div(local.y, _localScale.y), Div(local.z, _localScale.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform parent { get => parentTr; set => SetParent(value, true); }
        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || parentTr == p) return;
            bool before = go.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            parentTr?.children.Remove(this);
            parentTr = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool after = go.activeInHierarchy;
            if (before != after) Scene.ActiveChanged(go, after);
        }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
        /// where Unity throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentTr) if (t == p) return true; return false; }

        // Find by name among the children, or by a path of names separated by '/'; inactive ones too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (!c.destroyed && c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }
}
