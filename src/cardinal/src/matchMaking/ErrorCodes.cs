namespace cardinal.src.matchMaking
{
	/// <summary>
	/// The server's error codes that matchmaking errors are told apart by. The tree ships no table
	/// of the server's numbers, so these are numbered here, above the client's own (negative) codes
	/// of ErrorInfo; an error without one of them falls to the handlers' generic keys.
	/// </summary>
	public static class ErrorCodes
	{
		public const int MATCH_MAKING_INVALID_DECK = 1;
		public const int MATCH_MAKING_INVALID_DECK_LEGACY = 2;
		public const int MATCH_MAKING_FRIEND_OFFLINE_OR_REESTABLISHED = 3;
		public const int MATCH_MAKING_CLOSING_VS_MATCH_IS_IN_PROGRESS_ERROR = 4;
		public const int MATCH_MAKING_SCHEDULED_DRAFT_ALREADY_EXPIRED = 5;
		public const int TOURNAMENT_IS_OVER = 6;
		public const int TOURNAMENT_NOT_AVAILABLE = 7;
	}
}
