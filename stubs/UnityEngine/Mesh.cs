// Stand-in for the game engine's Mesh: vertices, uvs and triangles with the bounds they span.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public int[] triangles { get; set; } = new int[0];

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (var v in vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    

        /// <summary>Normals are not kept by this stand-in, which draws nothing.</summary>
        public void RecalculateNormals()
        {
        }

        /// <summary>
        /// Replaces this mesh with the given meshes, each moved by its transform, in one vertex list.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var allVertices = new System.Collections.Generic.List<Vector3>();
            var allUv = new System.Collections.Generic.List<Vector2>();
            var allTriangles = new System.Collections.Generic.List<int>();
            foreach (var instance in combine)
            {
                int offset = allVertices.Count;
                foreach (var v in instance.mesh.vertices)
                    allVertices.Add(instance.transform.MultiplyPoint(v));
                allUv.AddRange(instance.mesh.uv);
                foreach (var t in instance.mesh.triangles)
                    allTriangles.Add(t + offset);
            }
            vertices = allVertices.ToArray();
            uv = allUv.ToArray();
            triangles = allTriangles.ToArray();
            RecalculateBounds();
        }
    }
}
