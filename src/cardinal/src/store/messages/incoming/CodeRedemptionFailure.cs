/*
 * Incoming failure reply for a code redemption, read from JSON, with the submitted code and a
 * localizable reason that becomes the failure key.
 */
namespace cardinal.src.store.messages.incoming
{
    using core.data.JSON;
    using solnerex.core.localization;
    using JsonFx.Json;

    [SolnerexJsonMessage(false)]
    public class CodeRedemptionFailure : NetworkMessageEvent
    {
        [JsonName("code")]
        public string Code;

        [JsonName("reason")]
        public LocalizableText Reason;
    }
}
