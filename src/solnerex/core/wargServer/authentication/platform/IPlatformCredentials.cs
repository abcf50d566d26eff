/*
 * Credentials carrying a single token string.
 */
namespace solnerex.core.wargServer.authentication.platform {
    public interface IPlatformCredentials : ICredentials {
        string Token { get; }
    }
}
