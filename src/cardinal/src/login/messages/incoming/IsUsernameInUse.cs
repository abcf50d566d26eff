/*
 * Incoming JSON network message carrying one boolean, mapped from the inUse key, with no other
 * fields.
 */
using core.data.JSON;
using solnerex.core.session;
using cardinal.src.login.messages.outgoing;
using cardinal.src.login;
using JsonFx.Json;

namespace cardinal.src.login.messages.incoming
{
    [SolnerexJsonMessageAttribute(false)]
    class IsUsernameInUse : NetworkMessageEvent
    {
        [JsonName("inUse")]
        public bool inUse;
    }
}
