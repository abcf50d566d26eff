/*
 * Incoming success reply with the redeemed code and the archetype IDs of the granted products,
 * which the redeeming command looks up and records.
 */
namespace cardinal.src.store.messages.incoming
{
    using solnerex.core.archetypes;
    using core.data.JSON;
    using JsonFx.Json;
    using System.Collections.Generic;

    [SolnerexJsonMessage(false)]
    public class HydraCodeSuccessfullyRedeemed : NetworkMessageEvent
    {
        [JsonName("code")]
        public string Code;

        [JsonName("productsArchetypeID")]
        public List<ArchetypeID> ProductsArchetypeID;
    }
}
