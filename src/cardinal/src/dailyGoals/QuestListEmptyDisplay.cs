/*
 * Shows the noQuests object only while the subscribed list holds no entries. It starts hidden in
 * Awake and is refreshed on each dirtyUpdate.
 */
using cardinal.data;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.dailyGoals
{
    public class QuestListEmptyDisplay : VersionedSubscriber<SimpleListComponent<DataComposition>>
    {
        [SerializeField]
        private GameObject noQuests = null;

        void Awake()
        {
            noQuests.SetActive(false);
        }

        protected override void dirtyUpdate()
        {
            noQuests.SetActive(model.List.Count == 0);
        }
    }
}
