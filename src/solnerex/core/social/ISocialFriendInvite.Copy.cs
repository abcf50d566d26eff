namespace solnerex.core.social
{
	/// <summary>
	/// Covariant in TUser, so an invite typed with a derived user type also fits a base user type.
	/// </summary>
	public interface ISocialFriendInvite<out TUser>
		where TUser : ISocialUser
	{
		/// <summary>
		/// The user sending the invite.
		/// </summary>
		TUser Inviter { get; }

		/// <summary>
		/// The user receiving the invite.
		/// </summary>
		TUser Invitee { get; }
	}
}
