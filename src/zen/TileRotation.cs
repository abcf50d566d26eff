using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// Answer to TileRotationRequired: the tile turned and its new orientation; a null tile
	/// declines the rotation.
	/// </summary>
	[SolnerexJsonMessage]
	public class TileRotation
	{
		[JsonName("gameID")]
		public GameID gameID;
		[JsonName("tile")]
		public EntityID tile;
		[JsonName("orientation")]
		public int orientation;
		[JsonName("counter")]
		public int counter;

		public TileRotation(SelectionMessage message, EntityID entityID, IntTargetResponse orientationResponse)
		{
			gameID = message.GameID;
			counter = message.Counter;
			tile = entityID;
			if (orientationResponse != null)
			{
				orientation = orientationResponse.Amount;
			}
		}
	}
}
