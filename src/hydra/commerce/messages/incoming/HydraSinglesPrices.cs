/*
 * Incoming JSON network message carrying the singles sell and buy price tables, bound from
 * sellPrices and buyPrices.
 */
namespace hydra.commerce.messages.incoming
{
    using core.data.JSON;
    using serialization;
    using JsonFx.Json;

    [SolnerexJsonMessage(false)]
    public class HydraSinglesPrices : NetworkMessageEvent
    {
        [JsonName("sellPrices")]
        public SerializableHydraSellPrices SellPrices;

        [JsonName("buyPrices")]
        public SerializableHydraBuyPrices BuyPrices;
    }
}
