/*
 * Authenticates a session with the given credentials and returns a bool result.
 */
namespace solnerex.core.wargServer.authentication {
    public interface IWargAuthenticator {
        bool Authenticate(WargSession session, ICredentials credentials);
    }
}
