// Stand-in for the game engine's Cursor: the system mouse cursor. Nothing is drawn; the image last set
// is kept.
namespace UnityEngine
{
    public static class Cursor
    {
        public static Texture2D texture { get; private set; }

        public static Vector2 hotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }
}
