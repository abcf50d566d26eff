/*
 * Holds a username and token as a credential implementing IBeamCredentials.
 */
using solnerex.core.wargServer.authentication;

namespace cardinal.login.authentication {
    public class BeamAccessTokenCredentials : IBeamCredentials {
        public string Username { get; set; }
        public string Token { get; set; }
    }
}
