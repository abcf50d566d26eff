using JsonFx.Json;

namespace solnerex.core.platform.authentication
{
	/// <summary>
	/// The platform's sign-in answer: who signed in and the token the platform socket opens with.
	/// </summary>
	public class PlatformToken
	{
		[JsonName("token")]
		public string Token;

		[JsonName("username")]
		public string Username;

		[JsonName("account_id")]
		public string AccountID;

		public bool IsValid()
		{
			return !string.IsNullOrEmpty(Token) && !string.IsNullOrEmpty(AccountID);
		}
	}
}
