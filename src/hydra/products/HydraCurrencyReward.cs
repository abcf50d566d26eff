using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    public class HydraCurrencyReward : RewardDefinition
    {
        /// <summary>
        /// Used by the UI to determine which currency icono to use
        /// </summary>
        [JsonName("currencyType")]
        public readonly int CurrencyType;

        /// <summary>
        /// Adds the rarity star to the currency icono.
        /// </summary>
        [JsonName("isSpecial")]
        public readonly bool isSpecial;

        /// <summary>
        /// RewardAmount is inherited from RewardDefinition. currencyType picks the icon, and
        /// isSpecial adds the rarity star.
        /// </summary>
        public HydraCurrencyReward(int rewardAmount, int currencyType, bool isSpecial)
        {
            this.RewardAmount = rewardAmount;
            this.CurrencyType = currencyType;
            this.isSpecial = isSpecial;
        }
    }
}
