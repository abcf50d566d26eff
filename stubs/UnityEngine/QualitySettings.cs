// Stand-in for the game engine's QualitySettings: the index of the quality level in use (the first).
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int level = 0;

        public static int GetQualityLevel()
        {
            return level;
        }
    }
}
