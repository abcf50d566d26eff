/*
 * An incoming JSON message that reports whether the email is verified, read from the emailVerified
 * field.
 */
using core.data.JSON;
using JsonFx.Json;

#pragma warning disable 0649
#pragma warning disable 0169

namespace cardinal.src.store.messages.incoming
{
    [SolnerexJsonMessage]
    public class EmailVerificationChecked : NetworkMessageEvent
    {
        [JsonName("emailVerified")]
        public bool EmailVerified;
    }
}
