// Stand-in for the game engine's Vector2: a 2D position or direction.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
    }
}
