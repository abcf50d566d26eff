// Stand-in for the game engine's Touch: one finger on the screen, as Input.touches reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }
}
