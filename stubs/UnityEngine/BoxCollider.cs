// Stand-in for the game engine's BoxCollider: a box in its transform's local space.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0f)
                return false;
            Vector3 point = transform.TransformPoint(origin + direction * Math.Max(near, 0f));
            float distance = (point - ray.origin).magnitude;
            if (distance > maxDistance)
                return false;
            hitInfo.point = point;
            hitInfo.distance = distance;
            hitInfo.collider = this;
            return true;
        }
            /// <summary>
            /// Unlike Unity, which gives an empty box when the collider is disabled or its
            /// GameObject inactive, this stub ignores both and always wraps the eight corners, each
            /// put into world space, with Encapsulate.
            /// </summary>
            public Bounds bounds
        {
            get
            {
                Vector3 first = transform.TransformPoint(center - size * 0.5f);
                Bounds result = new Bounds(first, Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 world = transform.TransformPoint(center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
                    result.Encapsulate(new Bounds(world, Vector3.zero));
                }
                return result;
            }
        }
}
}
