using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    /// <summary>
    /// A reward tied to a purchasable archetype product, with a list of starter decks. The fields
    /// map to the JSON keys rewardProductID and decksList.
    /// </summary>
    public class ArchetypeReward: RewardDefinition
    {
        /// <summary>
        /// The product id of pack that can be bought to get the cards in this reward.
        /// </summary>
        [JsonName("rewardProductID")]
        public readonly ArchetypeID RewardProductID;
        
        /// <summary>
        /// The list of starter decks that can be given as the reward.
        /// </summary>
        [JsonName("decksList")]
        public DeckID[] DecksList;

        /// <summary>
        /// DecksList is not set here and stays null until assigned.
        /// </summary>
        public ArchetypeReward(ArchetypeID rewardProductID)
        {
            this.RewardProductID = rewardProductID;
        }
    }
}
