/*
 * A reward stinger paired with a read-only list of reward components.
 */
using System.Collections.ObjectModel;

namespace cardinal.src.rewards.data
{
    public struct RewardBatch
    {
		public RewardStinger Stinger;
        public ReadOnlyCollection<RewardComponent> Rewards;
    }
}
