using UnityEngine;
using solnerex.core.match;

/// <summary>
/// A card picked up for a drag, with where the pointer held it.
/// </summary>
public struct MatchDragSource
{
	public EntityComponent Card;

	/// <summary>
	/// The pointer's offset from the card's centre, in the card's own space, kept while dragging.
	/// </summary>
	public Vector3 CursorLocalOffset;

	/// <summary>
	/// The screen position where the drag began.
	/// </summary>
	public Vector2 CursorStart;

	public MatchDragSource(EntityComponent card, Vector3 cursorLocalOffset, Vector2 cursorStart)
	{
		Card = card;
		CursorLocalOffset = cursorLocalOffset;
		CursorStart = cursorStart;
	}
}
