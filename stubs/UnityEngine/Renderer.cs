// Stand-in for the game engine's Renderer: draws nothing; keeps its switch and its material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material instanceMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }

        /// <summary>The renderer's own copy of its shared material, made on first read.</summary>
        public Material material
        {
            get
            {
                if (instanceMaterial == null)
                    instanceMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return instanceMaterial;
            }
            set { instanceMaterial = value; }
        }

        public Material[] sharedMaterials { get; set; } = new Material[0];
    }
}
