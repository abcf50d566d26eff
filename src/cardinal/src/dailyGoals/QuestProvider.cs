/*
 * Exposes quest data by delegating each member to an IQuestSource set through SetSource, so the
 * provider can be found before the data exists. Only Initialized checks for a missing source;
 * every other member needs SetSource to have been called first. Version mirrors the source's
 * version for change tracking.
 */
using System.Collections.ObjectModel;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.data.@async;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
	public sealed class QuestProvider : MonoBehaviour, IAsyncData, IVersionedModel
	{
		IQuestSource source;

		public void SetSource(IQuestSource source)
		{
			this.source = source;
		}

		public bool Initialized
		{
			get { return source != null && source.Initialized; }
		}

		public ReadOnlyCollection<QuestChoice> QuestChoiceOffers
		{
			get { return source.QuestChoiceOffers; }
		}

		public ReadOnlyDictionary<AchievementID, GuildQuest> RecentProgress
		{
			get { return source.RecentProgress; }
		}

		public ReadOnlyDictionary<AchievementID, GuildQuest> CompletedQuests
		{
			get { return source.CompletedQuests; }
		}

		public ReadOnlyDictionary<AchievementID, GuildQuest> Quests
		{
			get { return source.Quests; }
		}

		public void MarkRecentAsRead(ReadOnlyDictionary<AchievementID, GuildQuest> filteredQuests = null)
		{
			source.MarkRecentAsRead(filteredQuests);
		}

		public void ClearCompletedQuests(ReadOnlyDictionary<AchievementID, GuildQuest> filteredQuests = null)
		{
			source.ClearCompletedQuests(filteredQuests);
		}

		/// <summary>
		/// Explicit interface member, so data requests go through IAsyncData rather than the public
		/// members.
		/// </summary>
		void IAsyncData.Request()
		{
			source.Request();
		}

		public ulong Version
		{
			get { return source.Version; }
		}
	}
}
