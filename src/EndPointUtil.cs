/// <summary>
/// Sorts the places of the playmat that cards fly between.
/// </summary>
public static class EndPointUtil
{
	/// <summary>
	/// True only for the four lane end points, two for each player; support areas and every other
	/// end point give false.
	/// </summary>
	public static bool IsLane(MatchCurves.EndPoint point)
	{
		return point == MatchCurves.EndPoint.Player1Lane1 || point == MatchCurves.EndPoint.Player1Lane2
			|| point == MatchCurves.EndPoint.Player2Lane1 || point == MatchCurves.EndPoint.Player2Lane2;
	}

	/// <summary>
	/// Likewise true only for the four support areas, the left and right one of each player.
	/// </summary>
	public static bool IsSupportArea(MatchCurves.EndPoint point)
	{
		return point == MatchCurves.EndPoint.Player1LeftSupportArea || point == MatchCurves.EndPoint.Player1RightSupportArea
			|| point == MatchCurves.EndPoint.Player2LeftSupportArea || point == MatchCurves.EndPoint.Player2RightSupportArea;
	}
}
