/*
 * Test harness that builds quest compositions from inspector-edited test data and shows them in
 * the quests dialog. Test combines all offered and current quests into one list and pairs the
 * offer quests two per choice. ShowNewQuest offers just the first one or two offer quests and,
 * once the dialog command finishes, stores the player's pick in SelectedQuest, which
 * QuestDismissTester reads. Each run clears the test quests before building new compositions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.data;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.systemMessaging;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.session;
using solnerex.core.util;
using hydra.dailyGoals;
using hydra.enums;
using hydra.products;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.test
{
    public class CurrentNewQuestsTester : MonoBehaviour
    {
        public enum QuestCompleteModes { Campaign, Vs }
        public QuestCompleteModes QuestCompleteMode;

        public List<TestQuestData> CurrentQuests = new List<TestQuestData>();
        public List<TestQuestData> OfferQuests = new List<TestQuestData>();

        public DataComposition SelectedQuest;

        void Start()
        {
            Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(false, true);
        }

        public void AddRandomCurrentQuest()
        {
            CurrentQuests.Add(TestQuestData.RandomQuest());
        }

        public void AddRandomOfferQuest()
        {
            OfferQuests.Add(TestQuestData.RandomQuest());
        }

        public void Test()
        {

            // Test data is cleared before any composition is built, so results from an earlier run
            // don't leak into this one.
            CurrentQuests.ForEach(x => { x.Clear(); });
            OfferQuests.ForEach(x => { x.Clear(); });

            // Current achievements come first, then offer achievements; the query is lazy and is
            // only enumerated by the code that consumes it.
            var allAchievements = CurrentQuests.Select(x => x.Achievement).Concat(OfferQuests.Select(x => x.Achievement));

            var offeredList = new VersionedList<DataComposition>();

            //combine current and offer quests and set a single display mode
            var choices = new List<QuestChoice>();

            // Offer quests are grouped in pairs: with five offers the choices are [0,1], [2,3] and
            // [4], because after a pair the extra i++ plus the loop step advance i by two.
            for (int i = 0; i < OfferQuests.Count; i++)
            {
                QuestChoice choice;

                if (OfferQuests.Count > i + 1)
                {
                    choice = new QuestChoice(new[] { OfferQuests[i].Quest, OfferQuests[i + 1].Quest });
                    i++;
                }
                else
                {
                    choice = new QuestChoice(new[] { OfferQuests[i].Quest });
                }

                choices.Add(choice);
            }

            if (choices.Count > 0)
            {
                QuestOfferData.GetOfferTestCompositions(choices, allAchievements, offeredList);
            }

            // Current quests are appended to the same list after the offer entries, so the offers
            // come before them.
            if (CurrentQuests.Count > 0)
            {
                GuildQuestData.GetQuestTestCompositions(CurrentQuests, GuildQuestData.DisplayState.InProgress, offeredList);
            }

            var offerData = new DataComposition(new QuestListDisplayData(offeredList, -1, QuestListDisplayData.NotificationType.Modes));

            CommandUtil.Execute(new ShowDialog(CommonDialogs.Find().QuestsDisplay, offerData));
        }

        public IEnumerator ShowNewQuest()
        {
            if(OfferQuests.Count == 0)
            {
                AddRandomOfferQuest();
            }

            QuestChoice choice;

            // Only the first two offer quests are used here; any later ones are ignored.
            if (OfferQuests.Count > 1)
            {
                choice = new QuestChoice(new[] { OfferQuests[0].Quest, OfferQuests[1].Quest });
            }
            else
            {
                choice = new QuestChoice(new[] { OfferQuests[0].Quest });
            }

            var allAchievements = OfferQuests.Select(x => x.Achievement);

            var offeredList = new VersionedList<DataComposition>();

            QuestOfferData.GetOfferTestCompositions(SOLNEREXEnumerable.Only(choice), allAchievements, offeredList);

            var offerData = new DataComposition(new QuestListDisplayData(offeredList, -1, QuestListDisplayData.NotificationType.Modes));
            
            yield return CommandUtil.Execute(new ShowDialog(CommonDialogs.Find().QuestsDisplay, offerData));

            // The selection is read only after the dialog command has been yielded, and it comes
            // from the first composition in offeredList.
            SelectedQuest = offeredList[0].GetOne<QuestOfferData>().Selected;
            
        }
    }
}
