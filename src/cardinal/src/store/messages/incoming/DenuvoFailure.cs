/*
 * JSON shapes for the nested error in a redemption failure: a numeric code and a detail object.
 * The detail's localizable text, mapped from operationCode, is the part used to build the failure
 * key.
 */
namespace cardinal.src.store.messages.incoming
{
    using core.data.JSON;
    using JsonFx.Json;

    [SolnerexJsonMessage(false)]
    public class DenuvoFailure
    {
        [JsonName("code")]
        public int Code;

        [JsonName("reason")]
        public DenuvoFailureDetail Reason;
    }

    [SolnerexJsonMessage(false)]
    public class DenuvoFailureDetail
    {
        [JsonName("statusCode")]
        public int Code;

        [JsonName("operationCode")]
        public solnerex.core.localization.LocalizableText ReasonDetails;
    }
}
