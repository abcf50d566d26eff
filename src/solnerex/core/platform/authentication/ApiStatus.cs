namespace solnerex.core.platform.authentication
{
	/// <summary>
	/// How a platform web request ended, from its HTTP status.
	/// </summary>
	public enum ApiStatus
	{
		Success,
		/// <summary>4xx: the platform refused the request.</summary>
		ClientError,
		/// <summary>5xx.</summary>
		ServerError,
		/// <summary>No status came, or one of no other kind.</summary>
		UnknownError
	}
}
