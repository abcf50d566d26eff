namespace cardinal.src.gauntlet
{
	/// <summary>
	/// Entries follow the tournament's lifecycle, except Hidden, which the user chooses.
	/// </summary>
	public enum GauntletState
	{
		Preview,    // View tourney, we don't know state yet
		Open,       // Open for entry. Stop Viewing if error
		EntryClosed,// Regardless of state, not receiving entries. Stop viewing if error
		AwaitingLeaderboards, // Period before leaderboard set is announced. Hide results
		Resolved,   // Leaderboard results available. Mark as viewed if viewed and error
		Hidden,		// Explicitly hidden by user from display list
	}
}
