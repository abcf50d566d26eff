/*
 * Outgoing network message that sends a game token together with a device ID. They are serialized
 * under the gameToken and deviceID keys and fixed at construction.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.login.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class AuthenticateHydraGameToken : NetworkMessageEvent
    {
        [JsonName("gameToken")]
        public readonly string GameToken;
        [JsonName("deviceID")]
        public readonly string DeviceID;

        public AuthenticateHydraGameToken(string token, string deviceID)
        {
            GameToken = token;
            DeviceID = deviceID;
        }
    }
}
