/*
 * Test harness that lists the current test quests as dismissable UI items and runs the dismiss
 * flow on them. Test builds one item per current quest, adds a future slot when there are fewer
 * than maxQuestCount quests, and listens for dismiss clicks. Confirming a dismiss hides that
 * quest's item, asks CurrentNewQuestsTester for a new quest offer and shows the chosen quest in
 * the same item. A CurrentNewQuestsTester must sit on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.data;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.achievements;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.localization;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.test
{
    public class QuestDismissTester : MonoBehaviour
    {
        [SerializeField]
        int maxQuestCount = 3;

        [SerializeField]
        SubscriptionProvider questPrefab;
        [SerializeField]
        SubscriptionProvider futureSlotPrefab;

        List<SubscriptionProvider> items = new List<SubscriptionProvider>();

        [SerializeField]
        Transform ui;

        CurrentNewQuestsTester currentQuestTester;

        void Start()
        {
            currentQuestTester = GetComponent<CurrentNewQuestsTester>();
        }

        public void Test()
        {

            currentQuestTester.CurrentQuests.ForEach(x => { x.Clear(); });
            currentQuestTester.OfferQuests.ForEach(x => { x.Clear(); });

            

            foreach (var item in items)
            {
                Destroy(item.gameObject);
            }

            items.Clear();

            // Items are added in CurrentQuests order, and dismissQuest relies on that order to map
            // a quest index to its item.
            foreach (var quest in currentQuestTester.CurrentQuests)
            {
                var item = GameObjectUtil.Instantiate(questPrefab, ui);
                item.Data = quest.Achievement.Composition;

                item.transform.AddListener<QuestDismissClicked>(handleDismiss);

                items.Add(item);
            }

            // At most one future slot is added: with maxQuestCount 3 and two quests, the list
            // becomes two quest items and one slot.
            if(items.Count < maxQuestCount)
            {
                items.Add(GameObjectUtil.Instantiate(futureSlotPrefab, ui));
            }
        }

        void handleDismiss(QuestDismissClicked evt)
        {
            StartCoroutine(dismissQuest(evt.Quest));
        }

        IEnumerator dismissQuest(DataComposition quest)
        {
            ShowConfirmDialog confirm = new ShowConfirmDialog(
                (LocalizedString)"quests.dismiss.confirm.title",
                (LocalizedString)"quests.dismiss.confirm.message");

            // The confirm dialog's steps are yielded one by one, so Confirmed is read only after
            // the dialog has finished.
            foreach (var step in confirm)
            {
                yield return step;
            }
            
            if (confirm.Confirmed)
            {
                QuestDismissController questRenderer = null;

                for (int i = 0; i < (currentQuestTester.CurrentQuests.Count); i++)
                {
                    var q = currentQuestTester.CurrentQuests[i].Achievement.Composition;

                    if(q == quest)
                    {
                        items[i].GetComponentOrThrow(out questRenderer);
                    }

                    // Every current quest, not just the dismissed one, is marked as not
                    // dismissable.
                    q.GetOne<QuestDismissableData>().Dismissable = false; 
                }

                yield return questRenderer.HideQuest();

                //get next quest

                yield return currentQuestTester.ShowNewQuest();

                // SelectedQuest is set by the ShowNewQuest coroutine yielded just above, so it
                // holds the pick from this dismiss.
                questRenderer.ShowNewQuest(currentQuestTester.SelectedQuest);
            }
        }
    }
}
