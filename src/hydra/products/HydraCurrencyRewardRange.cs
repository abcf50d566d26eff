/*
 * Reward definition carrying a currency type and a start and stop range, set through the
 * constructor or read by JsonFx under the given names.
 */
using solnerex.core.archetypes;
using solnerex.core.deck;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.products
{
    public class HydraCurrencyRewardRange : RewardDefinition
    {
        /// <summary>
        /// Used by the UI to determine which currency icono to use
        /// </summary>
        [JsonName("currencyType")]
        public readonly int CurrencyType;

        /// <summary>
        /// Stored as given; the constructor does not check the order of the two bounds.
        /// </summary>
        [JsonName("startRange")]
        public readonly int StartRange;
        [JsonName("stopRange")]
        public readonly int StopRange;

        public HydraCurrencyRewardRange(int currencyType, int startRange, int stopRange)
        {
            CurrencyType = currencyType;
            StartRange = startRange;
            StopRange = stopRange;
        }
    }
}
