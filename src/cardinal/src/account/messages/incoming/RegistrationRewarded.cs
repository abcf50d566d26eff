/*
 * Incoming notification message carrying one flag, newAccount, read from JSON.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.account.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class RegistrationRewarded : NetworkNotificationMessage
    {
        [JsonName("newAccount")]
        public bool newAccount;
    }
}
