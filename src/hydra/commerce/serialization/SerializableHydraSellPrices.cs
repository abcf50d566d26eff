/*
 * JSON-bound sell price table with one integer price per rarity from common to epic, a premium
 * price for each of the same rarities, and a map of prices for individual archetypes. Each field
 * is bound to the JSON name in its attribute.
 */
namespace hydra.commerce.serialization
{
    using JsonFx.Json;
    using solnerex.core.archetypes;
    using System.Collections.Generic;

    public class SerializableHydraSellPrices
    {
        [JsonName("commonPrice")]
        public int CommonPrice;

        [JsonName("uncommonPrice")]
        public int UncommonPrice;

        [JsonName("rarePrice")]
        public int RarePrice;

        [JsonName("epicPrice")]
        public int EpicPrice;
        
        [JsonName("commonPremiumPrice")]
        public int CommonPremiumPrice;

        [JsonName("uncommonPremiumPrice")]
        public int UncommonPremiumPrice;

        [JsonName("rarePremiumPrice")]
        public int RarePremiumPrice;

        [JsonName("epicPremiumPrice")]
        public int EpicPremiumPrice;

        /// <summary>
        /// Integer prices keyed by archetype ID, alongside the prices for each rarity.
        /// </summary>
        [JsonName("overrides")]
        public Dictionary<ArchetypeID, int> Overrides;
    }
}
