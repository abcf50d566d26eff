/*
 * An effect message whose single payload, Message, serializes under the JSON name "msg" and
 * defaults to empty.
 */
namespace solnerex.core.logging.messages
{
    using global::core.data.JSON;
    using JsonFx.Json;

    [SolnerexJsonEffect]
    public class AIDetailLoggingMessage : EffectMessage
    {
        [JsonName("msg")]
        public string Message = string.Empty;
    }
}
