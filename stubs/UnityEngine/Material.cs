// Stand-in for the game engine's Material: the values a shader draws with, kept but not drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>A loaded asset's blank placeholder (Resources.Load).</summary>
        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            properties = new System.Collections.Generic.Dictionary<string, object>(source.properties);
        }

        public Shader shader { get; set; }

        /// <summary>
        /// This is kept apart from the property table here, so SetColor on the shader's main color
        /// property leaves it unchanged; in the engine both are one value.
        /// </summary>
        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }

        public Vector2 mainTextureOffset { get; set; }

        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        private readonly System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>The shader's properties are not known here: a property exists once it has been set.</summary>
        public bool HasProperty(string name) { return properties.ContainsKey(name); }

        public void SetFloat(string name, float value) { properties[name] = value; }

        public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) ? (Color)v : default(Color); }

        public void SetColor(string name, Color value) { properties[name] = value; }

        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST.offset"] = value; }

        public void SetTextureScale(string name, Vector2 value) { properties[name + "_ST.scale"] = value; }

        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0f; }

        public void SetTexture(string name, Texture value) { properties[name] = value; }
    

        public Vector2 GetTextureOffset(string name) { object v; return properties.TryGetValue(name + "_ST.offset", out v) ? (Vector2)v : Vector2.zero; }

        public Vector2 GetTextureScale(string name) { object v; return properties.TryGetValue(name + "_ST.scale", out v) ? (Vector2)v : Vector2.one; }

        public void SetVector(string name, Vector4 value) { properties[name] = value; }
    }
}
