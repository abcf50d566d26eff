/*
 * Holds the player's daily-goal state: three guild statuses, pending quest choice offers, active
 * quests, recent progress awaiting display, and completed quests awaiting clearing. It counts as
 * initialized only once guilds, quests and choice offers have each been set through their
 * Initialize method. Before that, the guarded getters and mutators throw NotInitializedException.
 * Subclasses supply request, which IAsyncData.Request forwards to. Clear empties everything and
 * drops the initialized state, so all three Initialize calls are needed again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.achievements;
using solnerex.core.data.@async;
using solnerex.core.data.providers;
using hydra.enums;
using cardinal.src.dailyGoals;
using UnityEngine;

namespace hydra.dailyGoals
{
    public abstract class DailyGoals : DataProvider, IAsyncData, IQuestSource
    {
        private readonly Dictionary<AchievementID, GuildQuest> quests =
            new Dictionary<AchievementID, GuildQuest>();

        /// <summary>
        /// Each read-only wrapper is built once over its backing collection, so readers see later
        /// changes live but cannot modify them.
        /// </summary>
        public DailyGoals()
        {
            questChoiceOffers = new List<QuestChoice>();
            readOnlyChoiceOffers = new ReadOnlyCollection<QuestChoice>(questChoiceOffers);
            recentProgress = new Dictionary<AchievementID, GuildQuest>();
            readOnlyRecentProgress = new ReadOnlyDictionary<AchievementID, GuildQuest>(recentProgress);
            completedQuests = new Dictionary<AchievementID, GuildQuest>();
            readOnlyCompletedQuests = new ReadOnlyDictionary<AchievementID, GuildQuest>(completedQuests);
            quests = new Dictionary<AchievementID, GuildQuest>();
            readOnlyQuests = new ReadOnlyDictionary<AchievementID, GuildQuest>(quests);
        }

        private bool _guildsInitialized = false;
        private bool _questsInitialized = false;
        private bool _questChoiceInitialized = false;

        /// <summary>
        /// Each flag's setter recomputes Initialized, so the three Initialize methods may run in
        /// any order.
        /// </summary>
        private bool guildsInitialized
        {
            get { return _guildsInitialized; }
            set
            {
                _guildsInitialized = value;
                updateInitialized();
            }
        }

        private bool questsInitialized
        {
            get { return _questsInitialized; }
            set
            {
                _questsInitialized = value;
                updateInitialized();
            }
        }

        private bool questChoiceInitialized
        {
            get { return _questChoiceInitialized; }
            set
            {
                _questChoiceInitialized = value;
                updateInitialized();
            }
        }

        private void updateInitialized()
        {
            // True only while all three parts are set; resetting any one flag makes it false
            // again.
            Initialized = guildsInitialized && questsInitialized && questChoiceInitialized;
        }

        private void assertInitialized()
        {
            if (!Initialized)
            {
                throw new NotInitializedException();
            }
        }

        #region Guilds

        private IGuildStatus fighterGuild;
        private IGuildStatus mageGuild;
        private IGuildStatus thiefGuild;

        public IGuildStatus FighterGuild
        {
            get
            {
                assertInitialized();
                return fighterGuild;
            }
        }

        public IGuildStatus MageGuild
        {
            get
            {
                assertInitialized();
                return mageGuild;
            }
        }

        public IGuildStatus ThiefGuild
        {
            get
            {
                assertInitialized();
                return thiefGuild;
            }
        }

        public void InitializeGuilds(
            IGuildStatus fighterGuild,
            IGuildStatus mageGuild,
            IGuildStatus thiefGuild)
        {
            this.fighterGuild = fighterGuild;
            this.mageGuild = mageGuild;
            this.thiefGuild = thiefGuild;

            guildsInitialized = true;
        }

        /// <summary>
        /// Goes through the public getters, so it also throws before initialization; a Guilds value
        /// outside the three cases returns null.
        /// </summary>
        public IGuildStatus GetGuild(Guilds guild)
        {
            switch (guild)
            {
                case Guilds.Fighters:
                    return FighterGuild;
                case Guilds.Mages:
                    return MageGuild;
                case Guilds.Thieves:
                    return ThiefGuild;
                default:
                    return null;
            }
        }

        #endregion

        #region QuestOffers

        private readonly List<QuestChoice> questChoiceOffers;
        private readonly ReadOnlyCollection<QuestChoice> readOnlyChoiceOffers;

        public ReadOnlyCollection<QuestChoice> QuestChoiceOffers
        {
            get
            {
                assertInitialized();
                return readOnlyChoiceOffers;
            }
        }

        /// <summary>
        /// A null array still marks offers as initialized, leaving the list empty. Offers are
        /// appended, so two calls without Clear in between accumulate.
        /// </summary>
        public void InitializeQuestChoiceOffer(QuestChoice[] choices)
        {
            if (choices != null) questChoiceOffers.AddRange(choices);

            questChoiceInitialized = true;
        }

        #endregion

        #region RecentProgress

        private readonly Dictionary<AchievementID, GuildQuest> recentProgress;
        private readonly ReadOnlyDictionary<AchievementID, GuildQuest> readOnlyRecentProgress;

        /// <summary>
        /// Only the recent progress shown to the player is cleared (all of it, or the filtered
        /// quests'); quests themselves stay.
        /// </summary>
        public void MarkRecentAsRead(ReadOnlyDictionary<AchievementID, GuildQuest> filteredQuests = null)
        {
            // With a filter, only IDs present in it are removed; IDs absent from recent progress
            // are ignored.
            if (filteredQuests == null) recentProgress.Clear();
            else foreach (var id in filteredQuests.Keys) recentProgress.Remove(id);
        }

        private void addQuestProgress(GuildQuest quest)
        {
            // Assigning through the indexer overwrites any earlier entry, so recent progress holds
            // only the latest object per quest ID.
            recentProgress[quest.ID] = quest;
        }

        private void addQuestProgress(IEnumerable<KeyValuePair<AchievementID, GuildQuest>> pairs)
        {
            foreach (var pair in pairs)
                recentProgress[pair.Key] = pair.Value;
        }

        #endregion

        #region CompletedQuests

        private readonly Dictionary<AchievementID, GuildQuest> completedQuests;
        private readonly ReadOnlyDictionary<AchievementID, GuildQuest> readOnlyCompletedQuests;

        public ReadOnlyDictionary<AchievementID, GuildQuest> RecentProgress
        {
            get
            {
                assertInitialized();
                return readOnlyRecentProgress;
            }
        }

        public ReadOnlyDictionary<AchievementID, GuildQuest> CompletedQuests
        {
            get
            {
                assertInitialized();
                return readOnlyCompletedQuests;
            }
        }

        #endregion


        #region Quests

        private readonly ReadOnlyDictionary<AchievementID, GuildQuest> readOnlyQuests;

        public ReadOnlyDictionary<AchievementID, GuildQuest> Quests
        {
            get
            {
                assertInitialized();
                return readOnlyQuests;
            }
        }

        /// <summary>
        /// Not guarded, since this is one of the calls that sets initialization. A null array
        /// throws in the foreach.
        /// </summary>
        public void InitializeQuests(GuildQuest[] quests)
        {
            // Existing quests are dropped first, so a second call replaces the set. Duplicate IDs
            // in the array keep the first quest and log a warning.
            this.quests.Clear();
            foreach (var quest in quests)
                addQuest(quest);

            questsInitialized = true;
        }

        /// <summary>
        /// After adding, the quest is checked against pending offers. If an offer lists it, that
        /// whole offer is consumed; otherwise the quest is recorded as recent progress.
        /// </summary>
        public void AddQuest(GuildQuest quest)
        {
            assertInitialized();
            addQuest(quest);

            verifyQuestSource(quest);
        }

        private void verifyQuestSource(GuildQuest quest)
        {
            // -1 means no offer contains the quest. The inner break only leaves the options loop,
            // so the check on offerToRemove == i stops the outer scan at the first matching offer.
            // For example, with offers [A|B, C|D] and quest D, i=0 finds nothing and i=1 sets 1.
            // The choice at index 1 is then removed and no progress is recorded.
            int offerToRemove = -1;
            for (var i = 0; i < questChoiceOffers.Count; i++)
            {
                var offerChoice = questChoiceOffers[i];
                foreach (var offer in offerChoice.Options)
                {
                    if (offer.ID == quest.ID)
                    {
                        offerToRemove = i;
                        break;
                    }
                }

                if (offerToRemove == i)
                    break;
            }

            if (offerToRemove < 0)
            {
                addQuestProgress(quest);
            }
            else
            {
                questChoiceOffers.RemoveAt(offerToRemove);
            }
        }

        private void addQuest(GuildQuest quest)
        {
            // Duplicates are logged and ignored, leaving the earlier quest in place; AddQuest
            // still runs the offer check afterwards.
            if (quests.ContainsKey(quest.ID))
            {
                Debug.LogWarning("Quest already exists for id: " + quest.ID);
                return;
            }
            quests.Add(quest.ID, quest);
        }

        /// <summary>
        /// Removes only from the quest set; recent progress and completed entries for the ID stay.
        /// </summary>
        public void RemoveQuest(AchievementID questID)
        {
            if (!quests.Remove(questID))
            {
                Debug.LogWarning("Quest does not exists for id: " + questID);
            }
        }

        public void UpdateQuest(GuildQuest quest, bool completed = false)
        {
            assertInitialized();
            GuildQuest oldQuest;
            // Unknown IDs are logged and ignored.
            if (!quests.TryGetValue(quest.ID, out oldQuest))
            {
                Debug.LogWarning("Quest does not exists for id: " + quest.ID);
                return;
            }

            // A completed quest is stored as given in completedQuests; the stored quest is not
            // touched and no recent progress is added. Otherwise UpdateWith is called on the
            // stored quest, and the incoming object, not the stored one, goes into recent
            // progress.
            if (completed)
            {
                completedQuests[quest.ID] = quest;
            }
            else
            {
                oldQuest.UpdateWith(quest);
                addQuestProgress(quest);
            }
        }

        /// <summary>
        /// The keys are copied into a list because entries are removed from completedQuests during
        /// the loop. Each cleared ID leaves both the quest set and the completed set. No
        /// initialization check is made.
        /// </summary>
        public void ClearCompletedQuests(ReadOnlyDictionary<AchievementID, GuildQuest> filteredQuests = null)
        {
            // Only the filtered quests are cleared when a filter is given.
            foreach (var completedQuest in new List<AchievementID>(completedQuests.Keys))
            {
                if (filteredQuests != null && !filteredQuests.ContainsKey(completedQuest)) continue;
                RemoveQuest(completedQuest);
                completedQuests.Remove(completedQuest);
            }
        }

        #endregion

        #region Clear

        /// <summary>
        /// Empties each collection in place, keeping the read-only wrappers valid, and resets all
        /// three flags so Initialized becomes false.
        /// </summary>
        public void Clear()
        {
            quests.Clear();
            questsInitialized = false;
            recentProgress.Clear();
            completedQuests.Clear();
            questChoiceOffers.Clear();
            questChoiceInitialized = false;

            fighterGuild = null;
            mageGuild = null;
            thiefGuild = null;
            guildsInitialized = false;
        }

        #endregion

        /// <summary>
        /// Explicit interface implementation, reachable only through an IAsyncData reference; it
        /// delegates to the subclass's request.
        /// </summary>
        void IAsyncData.Request()
        {
            request();
        }
        protected abstract void request();

        /// <summary>
        /// Thrown by the guarded members; as an InvalidOperationException subtype it can be caught
        /// by that base type.
        /// </summary>
        private class NotInitializedException : InvalidOperationException
        {
            public NotInitializedException()
                : base("DailyGoals not Initialized")
            {
            }
        }
    }
}
