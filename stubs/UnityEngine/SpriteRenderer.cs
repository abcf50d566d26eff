// Stand-in for the game engine's SpriteRenderer: draws nothing; keeps its sprite and tint.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
