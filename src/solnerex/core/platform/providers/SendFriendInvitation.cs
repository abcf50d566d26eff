using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// Sends a friend invitation to the account with that email or screen name; it ends when the
	/// platform keeps the invitation, or fails with its code (404 for an account it can't find).
	/// </summary>
	public class SendFriendInvitation : PlatformFriendCommand<InvitationEntry>
	{
		private readonly string emailOrScreenname;

		public SendFriendInvitation(string emailOrScreenname)
		{
			this.emailOrScreenname = emailOrScreenname;
		}

		protected override void write(PlatformProvider provider)
		{
			provider.AddFriend(emailOrScreenname);
		}

		protected override bool answers(InvitationEntry invitation)
		{
			return invitation.From == PlatformProvider.Token.AccountID;
		}
	}
}
