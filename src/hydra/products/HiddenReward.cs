using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    /// <summary>
    /// Carries nothing beyond RewardDefinition, so only its type marks the reward as hidden.
    /// </summary>
    public class HiddenReward: RewardDefinition 
    {
        /// <summary>
        /// Creates a new hidden reward.
        /// </summary>
        public HiddenReward()
        {
        }
    }
}
