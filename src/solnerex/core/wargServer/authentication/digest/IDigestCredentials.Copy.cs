/*
 * Credentials variant that carries a username and a password for digest authentication.
 */
namespace solnerex.core.wargServer.authentication.digest
{
	public interface IDigestCredentials : ICredentials
	{
		string Username { get; }
		string Password { get; }
	}
}
