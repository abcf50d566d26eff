// Stand-in for the game engine's GUILayout: the members the program calls. Nothing is drawn.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }
}
