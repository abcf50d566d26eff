using JsonFx.Json;
using solnerex.core.platform.authentication;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// The signed-in account's friends, invitations and blocked accounts, asked for once the
	/// socket is authenticated.
	/// </summary>
	public class Profile : TypedMessage
	{
		/// <summary>
		/// The signed-in account; null when nobody is signed in.
		/// </summary>
		public static PlatformToken Self;

		[JsonName("friends")]
		public RosterEntry[] Friends;

		[JsonName("invitations")]
		public InvitationEntry[] Invitations;

		[JsonName("blocked")]
		public BlockedAccountEntry[] BlockedUsers;

		[JsonName("max_roster_limit")]
		public int MaxRosterLimit;
	}
}
