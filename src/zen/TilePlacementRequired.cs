/*
 * JSON shape of a tile placement request: the tile entities and the coordinate pairs where they
 * may go.
 */
using System;
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	[SolnerexJsonMessage]
	public class TilePlacementRequired : SelectionMessage
	{
		[JsonName("tiles")]
		public List<EntityID> Tiles;
		[JsonName("validCoordinates")]
		public List<Tuple<int,int>> ValidCoordinates;
	}
}
