// Stand-in for the Vectrosity plug-in's VectorLine: a named line that keeps its points, texture,
// width and end cap. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        private static readonly Dictionary<string, EndCap> endCaps = new Dictionary<string, EndCap>();

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType, Joins joins)
        {
            this.name = name;
            points3 = points;
            this.texture = texture;
            lineWidth = width;
            this.lineType = lineType;
            this.joins = joins;
        }

        public string name { get; set; }

        public List<Vector3> points3 { get; set; }

        public Texture texture { get; set; }

        public float lineWidth { get; set; }

        public LineType lineType { get; }

        public Joins joins { get; }

        public Material material { get; set; }

        public string endCap { get; set; }

        /// <summary>Nothing is drawn here.</summary>
        public void Draw()
        {
        }

        public static void Destroy(ref VectorLine line)
        {
            line = null;
        }

        /// <summary>Registers an end cap under a name, for lines whose endCap is set to it; the textures are not kept, as nothing is drawn.</summary>
        public static void SetEndCap(string name, EndCap capType, float offset, Texture2D lineTexture, params Texture2D[] capTextures)
        {
            endCaps[name] = capType;
        }
    }
}
