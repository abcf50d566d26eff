/*
 * Holds the JSON reply for a tile placement: game id, tile, grid x and y, orientation and counter,
 * under the names given in the JsonName attributes. The first constructor takes every value
 * directly. The second copies game id and counter from the request and reads the location and the
 * orientation from two separate target responses, as TilePlacementNode passes them.
 */
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;
using zen.src.match.selection.messages;

namespace zen
{
	[SolnerexJsonMessage]
	public class TilePlacement
	{
		[JsonName("gameID")]
		public GameID gameID;
		[JsonName("tile")]
		public EntityID tile;
		[JsonName("locationX")]
		public int locationX;
		[JsonName("locationY")]
		public int locationY;
		[JsonName("orientation")]
		public int orientation;
		[JsonName("counter")]
		public int counter;

		/// <summary>
		/// This form leaves counter at zero.
		/// </summary>
		public TilePlacement(GameID gameid, EntityID id, int locationX, int locationY, int orientation)
		{
			gameID = gameid;
			tile = id;
			this.locationX = locationX;
			this.locationY = locationY;
			this.orientation = orientation;
		}

		/// <summary>
		/// A missing response leaves that field at zero, which reads as north or the origin.
		/// </summary>
		public TilePlacement(SelectionMessage message, EntityID entityID, CoordinateTargetResponse coordinateResponse, IntTargetResponse orientationResponse)
		{
			gameID = message.GameID;
			counter = message.Counter;
			tile = entityID;
			if (coordinateResponse != null)
			{
				// Both coordinates come from the one response, so they are set together or not at
				// all.
				locationX = coordinateResponse.x;
				locationY = coordinateResponse.y;
			}
			if (orientationResponse != null)
			{
				orientation = orientationResponse.Amount;
			}

		}

	}
}
