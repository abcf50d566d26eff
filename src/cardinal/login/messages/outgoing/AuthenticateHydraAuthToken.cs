/*
 * An outgoing network message that sends a username and an access token as the JSON fields
 * "username" and "accessToken". The constructor fills both fields from its arguments.
 */
using core.data.JSON;
using JsonFx.Json;
using UnityEngine;

namespace cardinal.login.messages.outgoing
{
    [SolnerexJsonMessage(false)]
    public class AuthenticateHydraAuthToken : NetworkMessageEvent
    {
        [JsonName("username")]
        public string username;
        [JsonName("accessToken")]
        public string accessToken;

        public AuthenticateHydraAuthToken(string name, string token)
        {
            username = name;
            accessToken = token;
        }
    }
}
