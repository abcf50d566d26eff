/*
 * Holds a guild quest; FromDelta builds a wrapped reward from a completion's reward, guild and
 * description text.
 */
using cardinal.src.rewards.data;
using hydra.dailyGoals;


public class QuestReward
{
	public readonly GuildQuest Quest;

	public QuestReward(GuildQuest quest)
	{
		Quest = quest;
	}

	public static LegacyWrappedReward FromDelta(GuildQuestCompleted delta)
	{
        return new LegacyWrappedReward(delta.Info.Reward, delta.Info.Guild, (string)delta.Info.Description);
	}
}
