// Stand-in for the game engine's GL: low-level drawing. Nothing is drawn.
namespace UnityEngine
{
    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }
}
