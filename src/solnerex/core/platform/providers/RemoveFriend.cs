using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Ends the friendship with that account, on both sides; it ends when the platform drops them
	/// from the roster.
	/// </summary>
	public class RemoveFriend : PlatformFriendCommand<RosterRemoval>
	{
		private readonly string accountID;

		public RemoveFriend(string accountID)
		{
			this.accountID = accountID;
		}

		protected override void write(PlatformProvider provider)
		{
			provider.RemoveFriend(accountID);
		}

		protected override bool answers(RosterRemoval removal)
		{
			return removal.AccountID == accountID;
		}
	}
}
