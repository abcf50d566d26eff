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

        /// <summary>
        /// As Apply(level), also making the changes that are costly to make (such as anti-aliasing)
        /// when applyExpensiveChanges is set.
        /// </summary>
        public static void Apply(int level, bool applyExpensiveChanges)
        {
            QualitySettings.SetQualityLevel(level, applyExpensiveChanges);
        }
    }
}
