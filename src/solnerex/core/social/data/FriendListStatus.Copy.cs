namespace solnerex.core.social.data
{
	/// <summary>
	/// Values are implicit ordinals from zero, so reordering changes any stored integer.
	/// </summary>
	public enum FriendListStatus
	{
		Invited, 		//	Can't use "Pending" since we already use that for TransactionStatus
		Removed,
		Blocking,
		Blocked,
		Friends,
		NoRelationship
	}
}
