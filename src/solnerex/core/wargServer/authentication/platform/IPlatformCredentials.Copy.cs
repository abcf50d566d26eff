/*
 * Credentials variant that carries a single token string for platform authentication.
 */
namespace solnerex.core.wargServer.authentication.platform
{
	public interface IPlatformCredentials : ICredentials
	{
		string Token { get; }
	}
}
