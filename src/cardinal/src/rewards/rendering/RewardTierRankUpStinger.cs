using cardinal.src.rewards.data;

using UnityEngine;

namespace cardinal.src.rewards.rendering {
    /// <summary>
    /// Rank-up cinema stinger.
    /// </summary>
    class RewardTierRankUpStinger : Subscriber<RewardIsSpecial> {

        [SerializeField]
        private TriggeredInstantiator stinger;

        /// <summary>
        /// Fires the stinger when the reward is marked special.
        /// </summary>
        protected override void modelChanged() {
            // Only a special reward fires the stinger; a non-special model leaves it untouched,
            // and each special change instantiates again.
            if(model.IsSpecial) {
                stinger.Instantiate();
            }
        }
    }
}
