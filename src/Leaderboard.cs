/*
 * Data shapes for leaderboards: an entry pairs an account ID and username with a rank, a double
 * score, a region, an integer movement and string attributes; LeaderBoardRankings maps string keys
 * to entry arrays, and LeaderBoards carries an array of names.
 */
using System.Collections.Generic;

using JsonFx.Json;
using solnerex.core.account;
using core.data.JSON;

public class LeaderBoardEntry
{
	[JsonName("accountID")]
	public AccountID AccountID;

	[JsonName("username")]
	public string Username;

	[JsonName("rank")]
	public int Rank;

	[JsonName("score")]
	public double Score;

	[JsonName("region")]
	public string Region;

	[JsonName("movement")]
	public int movement;

	[JsonName("attributes")]
	public Dictionary<string, string> Attributes;
}

[SolnerexJsonMessage(false)]
public class LeaderBoardRankings : NetworkMessageEvent
{
	[JsonName("entries")]
	public Dictionary<string, LeaderBoardEntry[]> Entries;
}


[SolnerexJsonMessage(false)]
public class LeaderBoards : NetworkMessageEvent
{
	[JsonName("names")]	public string[] Names;
}
