namespace cardinal.src.social.provider
{
	/// <summary>
	/// Result of a challenge notification from the social message bus.  If these names are changed, the client and service must be updated accordingly.
	/// </summary>
	public enum FriendChallengeResult
	{
		/// <summary>
		/// NONE is zero, so an unset result reads as no result.
		/// </summary>
		NONE = 0,
		Accepted = 1,
		Rejected = 2,
		Canceled = 3,
		Error = 4,
		Timeout = 5
	}
}
