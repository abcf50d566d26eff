/*
 * Immutable stinger holding the quest's data composition, which the quest stinger view hands to
 * the renderer it spawns.
 */
using solnerex.core.data.composition;

namespace cardinal.src.rewards.data
{
    public class QuestRewardsStinger : RewardStinger
    {
        public readonly DataComposition QuestData;

        public QuestRewardsStinger(DataComposition questData)
        {
            QuestData = questData;
        }
    }
}
