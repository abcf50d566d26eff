/*
 * JSON-bound buy cost table with one integer cost per rarity from common to epic, plus a premium
 * cost for each of the same rarities. Each field is bound to the JSON name in its attribute; a
 * field that is never set keeps the int default of 0.
 */
namespace hydra.commerce.serialization
{
    using JsonFx.Json;

    public class SerializableHydraBuyPrices
    {
        [JsonName("commonCost")]
        public int CommonCost;

        [JsonName("uncommonCost")]
        public int UncommonCost;

        [JsonName("rareCost")]
        public int RareCost;

        [JsonName("epicCost")]
        public int EpicCost;
        
        //premium

        [JsonName("commonPremiumCost")]
        public int CommonPremiumCost;

        [JsonName("uncommonPremiumCost")]
        public int UncommonPremiumCost;

        [JsonName("rarePremiumCost")]
        public int RarePremiumCost;

        [JsonName("epicPremiumCost")]
        public int EpicPremiumCost;
    }
}
