/*
 * Incoming network message carrying two string identifiers read from its JSON keys.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.account.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class BEAMAccountLinked : NetworkMessageEvent
    {
        [JsonName("username")]
        public string oldId;

        [JsonName("password")]
        public string newId;
    }
}
