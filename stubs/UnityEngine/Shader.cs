// Stand-in for the game engine's Shader: named only; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
        // The highest shader level of detail in use; the engine starts with every level allowed.
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
    

        // Shaders are named only: any name gives a shader of that name.
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
