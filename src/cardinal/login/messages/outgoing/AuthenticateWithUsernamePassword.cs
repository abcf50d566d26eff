/*
 * Outgoing JSON network message carrying a username, password and device identifier, each under
 * the key named by its JsonName attribute. The constructor fills all three fields.
 */
using System;
using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace cardinal.login.messages.outgoing
{
    [SolnerexJsonMessageAttribute(false)]
    public class AuthenticateWithUsernamePassword : NetworkMessageEvent
    {
        [JsonName("username")]
        public String Username;

        [JsonName("password")]
        public String Password;

        [JsonName("deviceID")]
        public String DeviceID;

        public AuthenticateWithUsernamePassword(string username, string password, string deviceID)
        {
            Username = username;
            Password = password;
            DeviceID = deviceID;
        }
    }
}
