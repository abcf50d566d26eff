/*
 * JSON message naming the archetypes affected by a full sellback and its expiry, read from the
 * "archetypes" and "expiry" fields.
 */
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.wargServer;
using solnerex.core.archetypes;

namespace cardinal.src.commerce.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class FullSellbackNotice : NetworkMessageEvent
    {
        [JsonName("archetypes")]
        public List<Archetype> Archetypes;

        [JsonName("expiry")]
        public WargTime Expiry;
    }
}
