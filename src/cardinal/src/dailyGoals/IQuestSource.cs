/*
 * Asynchronous, versioned source of quests. It offers quest choices and three read-only views
 * keyed by achievement ID: recent progress, completed quests and all quests. MarkRecentAsRead and
 * ClearCompletedQuests each take an optional filtered subset, which is null when it is not
 * supplied.
 */
using System.Collections.ObjectModel;
using solnerex.core.achievements;
using solnerex.core.data;
using solnerex.core.data.async;

namespace cardinal.src.dailyGoals
{
	public interface IQuestSource : IAsyncData, IVersionedModel
	{
		ReadOnlyCollection<QuestChoice> QuestChoiceOffers { get; }

		ReadOnlyDictionary<AchievementID, GuildQuest> RecentProgress { get; }

		ReadOnlyDictionary<AchievementID, GuildQuest> CompletedQuests { get; }

		ReadOnlyDictionary<AchievementID, GuildQuest> Quests { get; }

		void MarkRecentAsRead(ReadOnlyDictionary<AchievementID, GuildQuest> filteredQuests = null);

		void ClearCompletedQuests(ReadOnlyDictionary<AchievementID,GuildQuest> filteredQuests = null);
	}
}
