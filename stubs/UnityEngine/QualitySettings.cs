// Stand-in for the game engine's QualitySettings: the named quality levels and the one in use.
// The stand-in has one level, "Default", and it is in use.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static string[] names { get; } = { "Default" };

        public static int GetQualityLevel()
        {
            return 0;
        }

        // How many screen refreshes a frame waits for; 0 turns waiting off.
        public static int vSyncCount { get; set; } = 1;
    }
}
