// Stand-in for Unity's API (Transform): written for this project from its callers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores position, rotation and scale locally and composes them up the parent chain on every
    /// read; setting the parent keeps the world pose.
    /// </summary>
    public sealed class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform pt;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position { get => pt is null ? lp : pt.TransformPoint(lp); set => lp = pt is null ? value : pt.InverseTransformPoint(value); }
        public Quaternion rotation { get => pt is null ? lr : pt.rotation * lr; set => lr = pt is null ? value : Quaternion.Inverse(pt.rotation) * value; }
        /// <summary>Degrees, read back in [0, 360).</summary>
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 lossyScale
        {
            get { var s = ls; for (var p = pt; p is object; p = p.pt) s = Vector3.Scale(s, p.ls); return s; }
        }

        /// <summary>Setting it keeps the world pose.</summary>
        public Transform parent
        {
            get => pt;
            set
            {
                if (ReferenceEquals(value, pt)) return;
                Vector3 pos = position, sc = lossyScale;
                var rot = rotation;
                pt?.children.Remove(this);
                pt = value;
                value?.children.Add(this);
                position = pos;
                rotation = rot;
                var ps = value is null ? Vector3.one : value.lossyScale;
                ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
            }
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name ("a/b" walks down).</summary>
        public Transform FindChild(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        public Transform Find(string name) => FindChild(name);

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = lp + lr * Vector3.Scale(ls, p);
            return pt is null ? q : pt.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (pt is object) p = pt.InverseTransformPoint(p);
            var q = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        /// <summary>Turns about a local axis by an angle in radians.</summary>
        public void RotateAroundLocal(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
    }
}
