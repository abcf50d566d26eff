/*
 * Wraps a quest and its achievement as a versioned data component, together with a display state
 * and an optional wrapper mode. Attaching it to a composition also adds clones of every data
 * component the achievement carries, so texts and images travel with the quest. The static helpers
 * look up each quest's achievement by ID and build compositions that pair this data with a
 * QuestProgressData.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.src.profile;
using cardinal.src.test;
using solnerex.core.achievements;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.dailyGoals.data
{
    public class GuildQuestData : VersionedDataComponent
    {
        public enum DisplayState
        {
            New,
            InProgress,
            Complete
        }

        public enum Wrapper
        {
            NONE,
            GrantedReward
        }

        public readonly GuildQuest Quest;
        private readonly AchievementComponent achievement;
        public readonly DisplayState State;
        public readonly Wrapper ExternalContent;

        public GuildQuestData(GuildQuest quest, AchievementComponent achievement, DisplayState mode, Wrapper externalMode = Wrapper.NONE)
        {
            Quest = quest;
            this.achievement = achievement;
            State = mode;
            ExternalContent = externalMode;
        }

        protected override void attaching(DataComposition composition)
        {
            // Clones are added so that each composition gets its own component instances. The
            // achievement must be non-null here.
            var otherData = achievement.GetMany<DataComponent>();
            foreach (var component in otherData)
            {
                composition.Add(component.Clone());
            }
        }

        public override ulong Version
        {
            // Reports the quest's version as this component's own version.
            get { return Quest.Version; }
        }

        /// <summary>
        ///  Helper function to generate data given
        /// </summary>
        /// <param name="quest">The quest</param>
        /// <param name="achievements">the provider to load the achievement from</param>
        /// <param name="mode">Mode to display the quest</param>
        public static DataComponent GetDataForQuest(GuildQuest quest, Achievements achievements, DisplayState mode)
        {
            AchievementComponent achievement;
            // When the ID is missing, the error is logged and achievement stays null, but the data
            // is still created.
            if (!achievements.All.TryGetValue(quest.ID, out achievement))
            {
                Debug.LogError("Could not find Achievement for quest with ID " + quest.ID);
            }
            
            return new GuildQuestData(quest, achievement, mode);
        }

        public static DataComponent GetDataForTestQuest(GuildQuest quest, IEnumerable<AchievementComponent> achievements, DisplayState mode)
        {
            // First throws InvalidOperationException when no achievement has the quest's ID.
            return new GuildQuestData(quest, achievements.First(x => x.AchievementID.Equals(quest.ID)), mode);
        }

        public static void GetQuestCompositions(IEnumerable<GuildQuest> quests, Achievements achievements, DisplayState mode, IList<DataComposition> list)
        {
            foreach (var quest in quests)
            {
                // Each quest gets its own composition, appended to the caller's list in quest
                // order.
                list.Add(new DataComposition(GetDataForQuest(quest, achievements, mode), 
                    new QuestProgressData(quest)));
            }
        }

        public static void GetQuestTestCompositions(IEnumerable<TestQuestData> quests, DisplayState mode, IList<DataComposition> list)
        {
            foreach (var quest in quests)
            {
                list.Add(new DataComposition(new GuildQuestData(quest.Quest, quest.Achievement, mode), 
                    new QuestProgressData(quest.Quest)));
            }
        }
    }
}
