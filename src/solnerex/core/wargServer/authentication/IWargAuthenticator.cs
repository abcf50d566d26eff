/*
 * Authenticates a WargSession with the given credentials and returns the outcome as a bool.
 */
namespace solnerex.core.wargServer.authentication
{
	public interface IWargAuthenticator
	{
		bool Authenticate(WargSession session, ICredentials credentials);
	}
}
