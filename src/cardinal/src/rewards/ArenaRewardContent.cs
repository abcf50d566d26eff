/*
 * When revealed, shows the subscription provider and passes it the model's internal content as its
 * data.
 */
using UnityEngine;

namespace cardinal.src.rewards
{
    public class ArenaRewardContent : RewardContentController
    {
        [SerializeField]
        private SubscriptionProvider contentProvider;

        public ArenaRewardContent()
        {
        }

        public override void Reveal()
        {
            contentProvider.gameObject.SetActive(true);
            contentProvider.Data = model.InternalContent;
        }
    }
}
