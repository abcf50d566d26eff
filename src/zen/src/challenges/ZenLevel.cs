namespace zen.src.challenges {
    using UnityEngine;

    /// <summary>
    /// One player level: its number, the completed challenges it takes, its title, and where the
    /// level-up bar starts filling at this level. No level has an icon, and nothing reads one.
    /// </summary>
    public class ZenLevel {
        public int Level { get; private set; }
        public int ChallengesRequired { get; private set; }
        public string Title { get; private set; }
        public float InitialFillPercentage { get; private set; }

        public ZenLevel(int level, int challengesRequired, Sprite icon, string title, float initialFillPercentage) {
            Level = level;
            ChallengesRequired = challengesRequired;
            Title = title;
            InitialFillPercentage = initialFillPercentage;
        }
    }
}
