/*
 * Test harness that fakes progress on inspector-edited quests and shows them in the quests dialog,
 * split into in-progress and complete groups. A random quest is added when the list is empty. The
 * Future notification is used only when at least one quest is complete.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.src.dailyGoals.data;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.enums;
using cardinal.src.ui.commands;
using UnityEngine;
using System;

namespace cardinal.src.test
{
    public class QuestProgressTester : MonoBehaviour
    {
        public List<TestQuestData> Quests = new List<TestQuestData>();
        
        public void AddRandomQuest()
        {
            Quests.Add(TestQuestData.RandomQuest());
        }

        public void Test()
        {
            var allAchievements = new VersionedList<DataComposition>();
            QuestListDisplayData.NotificationType notificationType = QuestListDisplayData.NotificationType.None;

            if (Quests.Count == 0)
            {
                AddRandomQuest();
            }

            foreach (var quest in Quests)
            {
                quest.Clear();
                // A quest with no gain gets new progress from Random.Range, whose integer maximum
                // is exclusive: previous 2 and max 5 give 3, 4 or 5 after the +1.
                if (quest.CurrentProgress <= quest.PreviousProgress)
                {
                    quest.CurrentProgress = UnityEngine.Random.Range(quest.PreviousProgress, quest.MaxProgress) + 1;
                }
                
            }

            // In-progress quests go into the list before complete ones.
            if (Quests.Where(x => x.CurrentProgress < x.MaxProgress).Count() > 0)
            {
                GuildQuestData.GetQuestTestCompositions(Quests.Where(x => x.CurrentProgress < x.MaxProgress), GuildQuestData.DisplayState.InProgress, allAchievements);
            }


            // Quests whose current progress exceeds max fall into neither group.
            if (Quests.Where(x => x.CurrentProgress == x.MaxProgress).Count() > 0)
            {
                GuildQuestData.GetQuestTestCompositions(Quests.Where(x => x.CurrentProgress == x.MaxProgress), GuildQuestData.DisplayState.Complete, allAchievements);
                notificationType = QuestListDisplayData.NotificationType.Future;
            }

            var offerData = new DataComposition(new QuestListDisplayData(allAchievements, -1, notificationType));

            CommandUtil.Execute(new ShowDialog(CommonDialogs.Find().QuestsDisplay, offerData));
        }
    }
}
