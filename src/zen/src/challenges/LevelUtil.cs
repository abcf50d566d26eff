/*
 * Maps the number of completed challenges to a player level using a fixed table, and reports
 * progress inside the current level. The table is built in Awake and the challenges service is
 * looked up in Start, so the queries only work once both have run. Every public query rescans the
 * table through GetCurrentLevelIndex.
 */
namespace zen.src.challenges {
    using solnerex.core;
    using UnityEngine;
    
    /// <summary>
    /// Determines which level the player is at.
    /// </summary>
    internal class LevelUtil : MonoBehaviour {
        // This should be ordered from lowest level to highest level.
        private ZenLevel[] Levels;
        private ZenChallenges Challenges;
        
        private void Awake() {
            Levels = new ZenLevel[] {
                new ZenLevel(1, 0, null, "Novice", 0.1f),
                new ZenLevel(2, 5, null, "Dabbler", 0.1f),
                new ZenLevel(3, 15, null, "Apprentice", 0.2f),
                new ZenLevel(4, 30, null, "Adept", 0.2f),
                new ZenLevel(5, 50, null, "Scholar", 0.2f),
                new ZenLevel(6, 75, null, "Veteran", 0.2f),
                new ZenLevel(7, 100, null, "Expert", 0.2f),
                new ZenLevel(8, 130, null, "Savant", 0.2f),
                new ZenLevel(9, 165, null, "Master", 0.2f),
                new ZenLevel(10, 200, null, "Grandmaster", 0.2f),
                new ZenLevel(11, 245, null, "Paragon", 0.2f)
            };
        }

        private void Start() {
            Challenges = Finder.FindOrThrow<ZenChallenges>();
        }

        private int GetCurrentLevelIndex() {
            int level = -1;
            // Scans upward and stops at the first level whose requirement is above the completed
            // count; for example, 20 completed gives index 2 (Apprentice, 15), because the next
            // requirement is 30.
            for (int i = 0; i < Levels.Length; ++i) {
                if (Levels[i].ChallengesRequired <= Challenges.CompletedChallenges) {
                    level = i;
                } else {
                    break;
                }
            }
            // Since the first level requires 0, -1 is only reached when the completed count is
            // negative.
            if (level == -1) {
                Debug.LogError("PlayerLevel is in an unexpected state");
            }
            return level;
        }

        public ZenLevel GetCurrentLevel() {
            return Levels[GetCurrentLevelIndex()];
        }

        public int GetChallengesRequiredAtCurrentLevel() {
            int difference = 0;
            // At the last level (index 10, Paragon) there is no next level, so 0 is returned.
            if (GetCurrentLevelIndex() != Levels.Length - 1) {
                // For example, at Apprentice this is 30 - 15 = 15 challenges.
                difference = Levels[GetCurrentLevelIndex() + 1].ChallengesRequired - Levels[GetCurrentLevelIndex()].ChallengesRequired;
            }
            return difference;
        }

        public int GetChallengesCompletedForLevel() {
            // For example, 20 completed at Apprentice gives 20 - 15 = 5.
            return Challenges.CompletedChallenges - GetCurrentLevel().ChallengesRequired;
        }
    }
}
