/*
 * Outgoing JSON network message that carries only a device identifier, serialized under the key
 * deviceID.
 */
using System;
using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace cardinal.login.messages.outgoing
{
    [SolnerexJsonMessageAttribute(false)]
    public class AnonymousAccountRegistration : NetworkMessageEvent
    {
        [JsonName("deviceID")]
        public String DeviceID;

        public AnonymousAccountRegistration(string deviceID)
        {
            DeviceID = deviceID;
        }
    }
}
