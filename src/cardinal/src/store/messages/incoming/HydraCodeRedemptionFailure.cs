/*
 * Incoming failure reply carrying the submitted code and a nested error whose detail text becomes
 * the failure key.
 */
namespace cardinal.src.store.messages.incoming
{
    using core.data.JSON;
    using JsonFx.Json;

    [SolnerexJsonMessage(false)]
    public class HydraCodeRedemptionFailure : NetworkMessageEvent
    {
        [JsonName("code")]
        public string Code;

        [JsonName("denuvoError")]
        public DenuvoFailure DenuvoError;
    }
}
