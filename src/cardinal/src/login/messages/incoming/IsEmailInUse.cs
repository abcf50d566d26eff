/*
 * Incoming JSON message whose inUse flag EmailVerificationController shows as resend success or
 * failure.
 */
using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace cardinal.src.login.messages.incoming
{
    [SolnerexJsonMessageAttribute(false)]
    class IsEmailInUse : NetworkMessageEvent
    {
        [JsonName("inUse")]
        public bool inUse;
    }
}
