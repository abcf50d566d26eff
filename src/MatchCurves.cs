using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The curves cards fly along between the places of the playmat; EndPoint names those places.
/// </summary>
public class MatchCurves : MonoBehaviour
{
	public enum EndPoint
	{
		PresentCenter,
		PresentSceenCenter,
		Player1Deck,
		Player1Discard,
		Player1Hand,
		Player1Lane1,
		Player1Lane2,
		Player1ReactionPile,
		Player1LeftSupportArea,
		Player1RightSupportArea,
		Player1Avatar,
		Player1RemoveFromGamePile,
		Player1SurgeStart,
		Player1CreatedCardArea,
		Player1PresentLeft,
		Player1PresentRight,
		Player1MultiPresent,
		Player2Deck,
		Player2Discard,
		Player2Hand,
		Player2Lane1,
		Player2Lane2,
		Player2ReactionPile,
		Player2LeftSupportArea,
		Player2RightSupportArea,
		Player2Avatar,
		Player2RemoveFromGamePile,
		Player2SurgeStart,
		Player2CreatedCardArea,
		Player2PresentLeft,
		Player2PresentRight,
		Player2MultiPresent
	}

	[SerializeField]
	private List<MatchCurve> curves = new List<MatchCurve>();

	/// <summary>
	/// The curve set up for the two places; without one, the card animations' default clip and no
	/// sounds.
	/// </summary>
	public MatchCurve GetCurve(EndPoint start, EndPoint end)
	{
		MatchCurve found = curves.Find(c => c.Start == start && c.End == end);
		return found ?? new MatchCurve { Start = start, End = end, Curve = CardAnimations.Get().Default };
	}
}
