/*
 * Reward data holding an earned bonus quest achievement, given directly or looked up by ID.
 */
using solnerex.core.achievements;
using solnerex.core.data.composition;
using solnerex.core.products;
using JsonFx.Json;
using UnityEngine;

namespace cardinal.src.rewards.data
{
	public class BonusQuestEarned : DataComponent
	{
		public readonly AchievementComponent BonusQuest;

		public BonusQuestEarned(AchievementID bonusQuestID)
		{
            // The ID lookup reads the registered Achievements service's All collection, so that
            // service must be registered when this constructor runs.
            BonusQuest = solnerex.core.Finder.FindOrThrow<Achievements>().All[bonusQuestID];
        }

        public BonusQuestEarned(AchievementComponent bonusQuest)
        {
            this.BonusQuest = bonusQuest;
        }
    }
}
