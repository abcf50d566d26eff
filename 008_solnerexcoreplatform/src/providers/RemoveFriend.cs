using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Ends the friendship with that account, on both sides.
	/// </summary>
	public class RemoveFriend : Command
	{
		private readonly string accountID;

		public RemoveFriend(string accountID)
		{
			this.accountID = accountID;
		}

		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<PlatformProvider>().RemoveFriend(accountID);
			yield break;
		}
	}
}
