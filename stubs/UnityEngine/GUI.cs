// Stand-in for the game engine's immediate-mode GUI: the members the program calls. Nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
