using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Sends a friend invitation to the account with that email or screen name.
	/// </summary>
	public class SendFriendInvitation : Command
	{
		private readonly string emailOrScreenname;

		public SendFriendInvitation(string emailOrScreenname)
		{
			this.emailOrScreenname = emailOrScreenname;
		}

		protected override IEnumerator execute()
		{
			Finder.FindOrThrow<PlatformProvider>().AddFriend(emailOrScreenname);
			yield break;
		}
	}
}
