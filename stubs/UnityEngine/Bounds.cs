// Stand-in for the game engine's Bounds: an axis-aligned box given by its center and size.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void Encapsulate(Bounds bounds)
        {
            Vector3 lo = new Vector3(System.Math.Min(min.x, bounds.min.x), System.Math.Min(min.y, bounds.min.y), System.Math.Min(min.z, bounds.min.z));
            Vector3 hi = new Vector3(System.Math.Max(max.x, bounds.max.x), System.Math.Max(max.y, bounds.max.y), System.Math.Max(max.z, bounds.max.z));
            center = (lo + hi) * 0.5f;
            size = hi - lo;
        }
    

        public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.size == b.size; }

        public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }

        public override bool Equals(object other) { return other is Bounds && this == (Bounds)other; }

        public override int GetHashCode() { return center.GetHashCode() ^ (size.GetHashCode() << 2); }
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 lo = min, hi = max, otherLo = bounds.min, otherHi = bounds.max;
            return lo.x <= otherHi.x && hi.x >= otherLo.x && lo.y <= otherHi.y && hi.y >= otherLo.y && lo.z <= otherHi.z && hi.z >= otherLo.z;
        }
}
}
