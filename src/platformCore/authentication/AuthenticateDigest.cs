using cardinal.src.login.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication.digest;

namespace platformCore.authentication
{
    /// <summary>
    /// Digest authentication of the session with a plain username and password.
    /// </summary>
    public class AuthenticateDigest : DigestAuthenticate
    {
        public AuthenticateDigest(WargSession session, string username, string password)
            : base(session, new DigestCredentials { Username = username, Password = password })
        {
        }
    }
}
