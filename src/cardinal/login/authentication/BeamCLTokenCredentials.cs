/*
 * Carries a token as credentials. AuthenticateBeamToken recognizes this type and sends the token,
 * with a device ID, as game-token authentication.
 */
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using cardinal.src.login;
using cardinal.src.login.authentication;
using solnerex.core.wargServer.authentication;
using JsonFx.Json;
using UnityEngine;

namespace cardinal.login.authentication
{
    public class BeamCLTokenCredentials : IBeamCredentials
    {
        public string Token { get; set; }
    }
}
