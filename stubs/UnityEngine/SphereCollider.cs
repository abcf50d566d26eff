// Stand-in for the game engine's SphereCollider: a sphere in its transform's local space.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 world = transform.TransformPoint(center);
            // The radius is scaled by the transform's x axis alone, unlike Unity, which scales it
            // by the largest component of lossyScale.
            float r = (transform.TransformPoint(center + Vector3.right * radius) - world).magnitude;
            Vector3 direction = ray.direction.normalized;
            Vector3 offset = ray.origin - world;
            float b = Vector3.Dot(offset, direction);
            float c = Vector3.Dot(offset, offset) - r * r;
            float discriminant = b * b - c;
            if (discriminant < 0f)
                return false;
            float root = (float)Math.Sqrt(discriminant);
            float distance = -b - root < 0f ? -b + root : -b - root;
            if (distance < 0f || distance > maxDistance)
                return false;
            hitInfo.point = ray.origin + direction * distance;
            hitInfo.distance = distance;
            hitInfo.collider = this;
            return true;
        }
    }
}
