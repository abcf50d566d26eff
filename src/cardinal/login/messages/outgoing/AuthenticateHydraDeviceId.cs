using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace cardinal.login.messages.outgoing
{
    /// <summary>
    /// <para>Outgoing request To Foyer to authenticate the passed-in device ID.</para>
    /// Responded to with <see cref="AuthenticationResult"/> and <see cref="Authenticated"/>
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AuthenticateHydraDeviceID : NetworkMessageEvent
    {
        /// <summary>
        /// The device ID to authenticate.
        /// </summary>
        [JsonName("deviceID")]
        public string DeviceID;

        /// <summary>
        /// Sent as "deviceID" in the outgoing JSON message.
        /// </summary>
        public AuthenticateHydraDeviceID(string deviceID)
        {
            this.DeviceID = deviceID;
        }
    }
}
