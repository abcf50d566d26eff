/*
 * Computes cumulative experience thresholds for levels up to LEVEL_CAP from a per-level cost
 * formula, either filling a level-to-experience map or summing the costs for one level.
 */
using solnerex.core.deck;
using UnityEngine;
using System.Collections.Generic;

namespace cardinal.src.util {
    public static class ExperienceToLevelUtil {
        public const int LEVEL_CAP = 50;
        private const int coefficient = 5;
        private const int levelCoefficient = 20;
        private const int tierCoefficient = -25;

        public static void SetupLevelToExperienceMap(Dictionary<int, int> LevelToExperienceMap) {
            int levelStartExp = 0;
            for(int i = 1; i < LEVEL_CAP; i++) {
                levelStartExp += experienceForNextLevel(i);
                // Keys run from 2 to 50; level 1 gets no entry since it needs 0 experience.
                LevelToExperienceMap.Add(i + 1, levelStartExp); // i + 1 as index is the starting amount of exp to get to the level. Simpler to relate exp -> level from the POV of leveling up.
            }
        }
        
        private static int experienceForNextLevel(int level) {
            int level_component = level * levelCoefficient;
            // Cost is 5 + 20 × level − 25 × floor(level / 10): level 1 costs 25, level 9 costs
            // 185, level 10 costs 180.
            float tier_component = (Mathf.Ceil((level + 1) / 10.0f) - 1) * tierCoefficient;
            float xp = Mathf.Floor(coefficient + level_component + tier_component);
            int xp_int = System.Convert.ToInt32(Mathf.Ceil(xp));
            return xp_int;
        }

        public static int MinimumExperienceForLevel(int level) {
            int exp = 0;
            // Levels at or below 1 return 0, and levels above the cap are clamped to it; level 3
            // gives 25 + 45 = 70.
            for(int i = 1; i < Mathf.Min(level, LEVEL_CAP); i++) {
                exp += experienceForNextLevel(i);
            }
            
            return exp;
        }
    }
}
