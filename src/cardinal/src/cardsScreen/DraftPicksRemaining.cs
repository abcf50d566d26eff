/*
 * Shows the draft pick status: nothing when there is no draft or draft type, a prize-pick message
 * when the first pick is also the only one left, and otherwise the number of remaining picks.
 */
using cardinal.adventure;
using solnerex.core.events;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.localization;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof(Text))]
    class DraftPicksRemaining : VersionedSubscriber<DraftData>
    {
        Text label;

        private void Awake()
        {
            label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
            label.text = null;
        }

        protected override void dirtyUpdate()
        {
            if(model.Draft == null || string.IsNullOrEmpty(model.Draft.DraftType))
            {
                label.text = null;
                return;
            }

            // For example, PickNum 1 with RemainingPicks 1 shows the prize text, while PickNum 1
            // with RemainingPicks 3 shows the count 3.
            if(model.Draft.PickNum == 1 && model.Draft.RemainingPicks == 1)
            {
                label.text = L.LT("adventure.prizePick");
            }
            else
            {
                label.text = L.LT("adventure.remainingPicks", model.Draft.RemainingPicks);
            }
        }
    }
}
