// Stand-in for the game engine's Application: the program's own facts, and Quit, which the start
// watches to end the frame loop.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isQuitting { get; private set; }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static void Quit()
        {
            isQuitting = true;
        }
    }
}
