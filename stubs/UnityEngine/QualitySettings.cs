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

        /// <summary>Changes the level in use; the stand-in has one level, so it stays "Default".</summary>
        public static void SetQualityLevel(int index)
        {
        }

        // Multisampling samples: 0, 2, 4 or 8.
        public static int antiAliasing { get; set; }

        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        /// <summary>Changes the level in use, costly changes too when asked; the stand-in has one level.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
        }
    }
}
