using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Accepts the friend invitation from that account; it ends when the platform lists them as a
	/// friend.
	/// </summary>
	public class AcceptFriendInvitation : PlatformFriendCommand<RosterEntry>
	{
		private readonly string accountID;

		public AcceptFriendInvitation(string accountID)
		{
			this.accountID = accountID;
		}

		protected override void write(PlatformProvider provider)
		{
			provider.AcceptFriendInvite(accountID);
		}

		protected override bool answers(RosterEntry friend)
		{
			return friend.AccountID == accountID;
		}
	}
}
