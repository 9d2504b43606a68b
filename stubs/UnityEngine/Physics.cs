// Stand-in for Unity's API (colliders, raycasts, layers): written for this project; no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Casts rays by walking every active scene object on a masked layer and its enabled colliders,
    /// and keeps the nearest world box entered within the distance; nothing is simulated.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>World box, axis aligned; a plain Collider is a unit box on its transform.</summary>
        public virtual Bounds bounds => WorldBox(Vector3.zero, Vector3.one);

        // The axis-aligned extent of a local box (center, size) scaled by lossyScale and rotated.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            var t = transform;
            var h = Vector3.Scale(size, t.lossyScale) * 0.5f;
            var r = t.rotation;
            Vector3 a = r * new Vector3(h.x, 0, 0), b = r * new Vector3(0, h.y, 0), c = r * new Vector3(0, 0, h.z);
            var e = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
            return new Bounds(t.TransformPoint(center), e * 2);
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>Local space.</summary>
        public Vector3 center = Vector3.zero, size = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    /// <summary>Never sent: there is no physics simulation.</summary>
    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider is null ? null : collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);

        /// <summary>The nearest collider of an active scene object on a layer of the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            var d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float best = distance;
            bool hit = false;
            foreach (var g in Engine.objects)
            {
                if (!g.activeSelf || g.destroyed || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var c in g.components)
                {
                    if (!(c is Collider col) || !col.enabled || col.destroyed) continue;
                    // Tests only the axis-aligned world bounds, so a rotated box is hit anywhere
                    // inside its enclosing box, unlike Unity, which tests the collider's own
                    // shape.
                    if (Enter(origin, d, col.bounds, out float t) && t <= best)
                    {
                        best = t;
                        hit = true;
                        hitInfo = new RaycastHit { collider = col, distance = t, point = origin + d * t };
                    }
                }
            }
            return hit;
        }

        // Slab test; a ray that starts inside the box does not hit it.
        static bool Enter(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            Vector3 min = b.min, max = b.max;
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
                    continue;
                }
                double t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = (float)near;
            return near >= 0 && near <= far;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4,
            ["UI"] = 8, ["Board"] = 9, ["Obstacle"] = 10, ["BoardOther"] = 11, ["Hand"] = 12,
        };

        /// <summary>Unity's built-in layers and the project's own (8 UI ... 12 Hand); -1 if unknown.</summary>
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var l) ? l : -1;
    }
}
