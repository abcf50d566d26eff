/*
 * JSON message with the currency cap list under "caps"; the provider accepts a null list.
 */
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;
using cardinal.src.commerce.serialization;

namespace cardinal.src.commerce.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class HydraCurrencyCaps : NetworkMessageEvent
    {
        [JsonName("caps")]
        public List<SerializableCurrencyCap> Caps;
    }
}
