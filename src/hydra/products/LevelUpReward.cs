/*
 * Reward definition holding a card progression offer, read by JsonFx from cardProgressionOffer;
 * the parameterless constructor leaves it unset.
 */
using cardinal.src.cardProgression;
using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    public class LevelUpReward: RewardDefinition
    {
        [JsonName("cardProgressionOffer")]
        public SerializableCardProgressionOffer CardProgressionOffer;

        /// <summary>
        /// Creates a new plain level reward.
        /// </summary>
        public LevelUpReward()
        {
        }
    }
}
