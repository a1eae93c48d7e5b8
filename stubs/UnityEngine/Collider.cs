// Stand-in for the Unity engine: Collider, BoxCollider, SphereCollider, MeshCollider (ray tests against their world bounds).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// World-space axis-aligned bounds.
        public Bounds bounds { get { return WorldBounds(); } }

        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.one); }

        /// The Rigidbody on this object or its nearest ancestor.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float t;
            Vector3 normal;
            if (!Intersect(ray, out t, out normal) || t > distance) return false;
            hitInfo.point = ray.GetPoint(t);
            hitInfo.normal = normal;
            hitInfo.distance = t;
            hitInfo.collider = this;
            return true;
        }

        // Slab test against the world bounds; an origin inside the box gives no hit.
        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            distance = 0f;
            normal = Vector3.zero;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tMin)
                {
                    tMin = t1;
                    normal = Vector3.zero;
                    normal[i] = d > 0f ? -1f : 1f;
                }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            if (tMin < 0f) return false;
            distance = tMin;
            return true;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box becomes an axis-aligned world box, so a rotated BoxCollider is ray-tested
        /// against the box that encloses it, unlike Unity, which tests the oriented box itself.
        /// </summary>
        internal override Bounds WorldBounds() { return Physics.TransformBounds(transform, new Bounds(center, size)); }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override Bounds WorldBounds() { float r = WorldRadius(); return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, 2f * r, 2f * r)); }

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius();
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            normal = Vector3.zero;
            if (q <= 0f || disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance < 0f) return false;
            normal = (ray.GetPoint(distance) - c) / r;
            return true;
        }
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        /// The mesh's bounds (sharedMesh, else the MeshFilter's), or a unit box at the position.
        internal override Bounds WorldBounds()
        {
            Mesh m = sharedMesh;
            if (m == null) { MeshFilter f = GetComponent<MeshFilter>(); if (f != null) m = f.sharedMesh; }
            // Ray tests then run against this bounds box rather than the mesh's triangles, unlike
            // Unity, whose MeshCollider is hit only where the ray meets the mesh surface.
            return m == null ? base.WorldBounds() : Physics.TransformBounds(transform, m.bounds);
        }
    }
}
