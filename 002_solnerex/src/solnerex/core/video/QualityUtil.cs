using UnityEngine;

namespace solnerex.core.video
{
    public static class QualityUtil
    {
        /// <summary>
        /// Puts the engine's quality level with the given index in use.
        /// </summary>
        public static void Apply(int level)
        {
            QualitySettings.SetQualityLevel(level);
        }
    }
}
