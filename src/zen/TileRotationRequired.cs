using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// Server offer to rotate one of the listed tiles; the player may decline.
	/// </summary>
	[SolnerexJsonMessage]
	public class TileRotationRequired : SelectionMessage
	{
		[JsonName("tiles")]
		public List<EntityID> Tiles;
	}
}
