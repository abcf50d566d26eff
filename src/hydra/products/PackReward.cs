using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    /// <summary>
    /// A pack product reward. The ID is serialised as rewardProductID and fixed at construction.
    /// </summary>
    public class PackReward: RewardDefinition 
    {
        /// <summary>
        /// The product id of pack that can be bought to get the cards in this reward.
        /// </summary>
        [JsonName("rewardProductID")]
        public readonly ArchetypeID RewardProductID;

        public PackReward(ArchetypeID rewardProductID)
        {
            this.RewardProductID = rewardProductID;
        }
    }
}
