/*
 * Shared match tuning constants: float delays and durations, integer thresholds for big and
 * massive hits, big health and strength, and settings that govern the timing of presents.
 */
namespace cardinal.match {
    public static class MagicNumbers {
        public const float AI_DELAY = 0.5f;

        /// <summary>
        /// The two hit thresholds are ordered, 5 below 8.
        /// </summary>
        public const int BIG_HIT = 5;
        public const int MASSIVE_HIT = 8;

        public const float DEPLOY_EFFECT_DELAY = 0.75f;
        public const float DELAY_BETWEEN_AVATAR_FLY_TEXT_AND_HEALTH_DECREASE = 0.001f;

        public const int PRESENT_KEYWORD_LENGTH = 25;
        public const float PRESENT_DELAY_PER_CHARACTER = 0.02f;
        public const int PRESENT_MINIMUM_DELAY_LENGTH = 25;
        public const float PRESENT_MINIMUM_DURATION = 0f;
        public const float PRESENT_MILL_DURATION = 0.75f;
        public const float PRESENT_FORCE_RANDOM = 0.5f;
        public const int PRESENT_FROM_PORTAL = 2;

        public const int BIG_HEALTH = 7;
        public const int BIG_STRENGTH = 6;
    }
}
