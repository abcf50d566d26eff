// Stand-in for the game engine's TextMesh (3D text): draws nothing; keeps its text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
