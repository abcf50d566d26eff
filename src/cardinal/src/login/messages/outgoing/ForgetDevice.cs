using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;
using cardinal.login.messages.incoming;

namespace cardinal.src.login.messages.outgoing
{
    /// <summary>
    /// <para>Outgoing request To Foyer to unauthenticate the passed-in device ID.</para>
    /// Responded to with <see cref="ForgetDeviceAck"/> and <see cref="NoTokenForDeviceID"/>
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ForgetDevice
    {
        /// <summary>
        /// The device ID to unauthenticate.
        /// </summary>
        [JsonName("deviceID")]
        public string DeviceID;

        /// <summary>
        /// The ID is sent as "deviceID". The command's caller decides what a null value means.
        /// </summary>
        public ForgetDevice(string deviceID)
        {
            this.DeviceID = deviceID;
        }
    }
}
