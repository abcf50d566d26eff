using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Waits for the platform to drop the friend invitation from that account, whose decline the
	/// friends list has already sent through the provider.
	/// </summary>
	public class DeclineFriendInvitation : PlatformFriendCommand<InvitationRemoval>
	{
		private readonly string accountID;

		public DeclineFriendInvitation(string accountID)
		{
			this.accountID = accountID;
		}

		protected override void write(PlatformProvider provider)
		{
		}

		protected override bool answers(InvitationRemoval removal)
		{
			return removal.AccountID == accountID;
		}
	}
}
