// A stand-in for Unity, not Unity: box colliders, as axis-aligned boxes, and the raycast against them.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The size is scaled but not rotated, so a turned box keeps unturned bounds, unlike Unity,
        /// whose bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale));
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 center, Vector3 size)
        {
            Vector3 half = new Vector3(MathF.Abs(size.x), MathF.Abs(size.y), MathF.Abs(size.z)) / 2f;
            min = center - half;
            max = center + half;
        }

        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;

        /// <summary>The distance along the ray to the box, or -1 when it misses or starts inside.</summary>
        internal float Enter(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(a, b));
                far = MathF.Min(far, MathF.Max(a, b));
            }
            return near > 0f && near <= far ? near : -1f;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// A mask of -1 also hits the Ignore Raycast layer, unlike Unity's default mask, which
        /// leaves that layer out.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance = c.bounds.Enter(ray);
                if (distance >= 0f && distance <= maxDistance && (layerMask & (1 << c.gameObject.layer)) != 0
                    && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}
