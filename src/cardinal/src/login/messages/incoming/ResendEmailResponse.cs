/*
 * Incoming JSON network message carrying one boolean, mapped from the resent key, with no other
 * fields or behavior.
 */
using core.data.JSON;
using solnerex.core.account;
using solnerex.core.session;
using cardinal.src.login.messages.outgoing;
using cardinal.src.login;
using JsonFx.Json;

namespace cardinal.src.login.messages.incoming
{
    [SolnerexJsonMessageAttribute(false)]
    class ResendEmailResponse : NetworkMessageEvent
    {
        [JsonName("resent")]
        public bool resent;
    }
}
