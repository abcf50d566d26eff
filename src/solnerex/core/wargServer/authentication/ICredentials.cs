namespace solnerex.core.wargServer.authentication
{
	/// <summary>
	/// What an authenticator proves the player's identity with; see IDigestCredentials and
	/// IPlatformCredentials.
	/// </summary>
	public interface ICredentials
	{
	}
}
