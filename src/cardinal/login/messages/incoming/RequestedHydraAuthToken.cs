/*
 * An incoming network message carrying a client API key and a URL, read from the JSON keys
 * "clientAPIKey" and "url".
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class RequestedHydraAuthToken : NetworkMessageEvent
    {
        [JsonName("clientAPIKey")]
        public string clientAPIKey;
        [JsonName("url")]
        public string url;
    }
}
