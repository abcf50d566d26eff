/*
 * Credentials carrying a username and a password.
 */
using solnerex.core.wargServer.authentication;

namespace solnerex.core.wargServer.authentication.digest {
    public interface IDigestCredentials : ICredentials {
        string Username { get; }
        string Password { get; }
    }
}
