/*
 * Builds a reward summary from an achievement-completed message by pairing the message's
 * description with the name found in the achievements registry by ID, and by summing the gold in
 * the parsed reward list.
 */
using solnerex.core.achievements;
using solnerex.core.localization;
using solnerex.core.products;
using hydra.dailyGoals;

public class AchievementReward
{
	public readonly LocalizableText Description;
	public readonly LocalizableText Name;
	public readonly int Gold;

	public AchievementReward(LocalizableText name, LocalizableText description, int gold)
	{
		Name = name;
		Description = description;
		Gold = gold;
	}

	public static AchievementReward FromDelta(HydraAchievementCompleted message)
	{
		LocalizableText description = message.Description;
		LocalizableText name = null;
		Achievements achievements = Achievements.Find();
		AchievementComponent achievementComponentFromData;
		// If the ID is not registered, the name stays null instead of failing.
		if(achievements.All.TryGetValue(message.ID, out achievementComponentFromData))
		{
			name = achievementComponentFromData.Name;
		}

		int gold = 0;
		// Only gold grants count, so a reward made only of other kinds gives 0.
		if(message.Reward != null)
		{
			RewardGranted[] rewardsGranted = RewardUtil.ParseRewardsGranted(message.Reward);
			foreach (RewardGranted rewardGranted in rewardsGranted)
			{
				if (rewardGranted is GoldGranted)
				{
					gold += ((GoldGranted)rewardGranted).Amount;	
				}
			}
		}		
		return new AchievementReward(name, description, gold);
	}
}
