/*
 * Outgoing message that sends the solnerex account ID and device ID together with a username and
 * password for linking.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace cardinal.src.account.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class LinkToBEAMAccount : NetworkMessageEvent
	{
		[JsonName("solnerexAccountID")]
		public AccountID solnerexAccountID;

		[JsonName("deviceID")]
		public string deviceID;

		[JsonName("username")]
		public string username;
		
		[JsonName("password")]
		public string password;
	}
}
