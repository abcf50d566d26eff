/*
 * Incoming JSON network message with a list of product archetype IDs, a status string and a
 * failure object, each mapped from its named JSON key.
 */
using solnerex.core.archetypes;
using cardinal.src.store.messages.incoming;
using JsonFx.Json;
using System.Collections.Generic;
using core.data.JSON;

namespace cardinal.src.entitlements.messages.incoming
{
    [SolnerexJsonMessageAttribute(false)]
    public class EntitlementsAwarded : NetworkMessageEvent
    {
        [JsonName("products")]
        public List<ArchetypeID> Products;

        [JsonName("status")]
        public string Status;

        [JsonName("denuvoError")]
        public DenuvoFailure DenuvoError;
    }
}
