using System.Collections.Generic;

using JsonFx.Json;

using core.data.JSON;

namespace cardinal.src.social.messages.incoming
{
	/// <summary>
	/// Server notice that the social service granted this account a session; the friend response
	/// carries its code and session ID.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class GrantedSocialSession : NetworkMessageEvent
	{
		[JsonName("friendResponse")]
		public IDictionary<string, object> FriendResponse;
	}
}
