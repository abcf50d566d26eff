namespace cardinal.src.social.provider.taldeno
{
	/// <summary>
	/// Lowercase names mirror the service's status values, so keep their spelling exact when
	/// converting to or from text.
	/// </summary>
	public enum UserPresenceStatus
	{
		/// <summary>
		/// indicates the user is online and available for communication.
		/// </summary>
		online,

		/// <summary>
		/// indicates the user is online but their friends should not be notified of your status. You appear offline to users who visit you.
		/// </summary>
		dnd,

		/// <summary>
		/// indicates the user is offline
		/// </summary>
		offline,

		/// <summary>
		/// indicates the user is currently "Away from keyboard". This can be manually set by a user to be away, or automatically set after a period of time afk.
		/// </summary>
		idle
	}
}
