using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Declines the friend invitation from that account.
	/// </summary>
	public class DeclineFriendInvitation : Command
	{
		private readonly string accountID;

		public DeclineFriendInvitation(string accountID)
		{
			this.accountID = accountID;
		}

		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<PlatformProvider>().DeclineFriendInvite(accountID);
			yield break;
		}
	}
}
