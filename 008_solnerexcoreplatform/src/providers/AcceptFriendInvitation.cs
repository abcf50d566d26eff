using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Accepts the friend invitation from that account.
	/// </summary>
	public class AcceptFriendInvitation : Command
	{
		private readonly string accountID;

		public AcceptFriendInvitation(string accountID)
		{
			this.accountID = accountID;
		}

		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<PlatformProvider>().AcceptFriendInvite(accountID);
			yield break;
		}
	}
}
