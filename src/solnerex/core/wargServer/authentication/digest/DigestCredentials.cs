/*
 * A plain, settable username and password implementing IDigestCredentials.
 */
namespace solnerex.core.wargServer.authentication.digest
{
	public sealed class DigestCredentials : IDigestCredentials
	{
		public string Username { get; set; }
		public string Password { get; set; }
	}
}
