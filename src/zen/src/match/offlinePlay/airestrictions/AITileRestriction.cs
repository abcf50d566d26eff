/*
 * Limits which tiles an AI may play and where. An empty list allows every tile, otherwise only
 * listed ones. A valid tile may go on any free square orthogonally next to a tile in the match's
 * pond.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using zen.attributes;
using solnerex.core.match;

namespace zen.src.match.offlinePlay.airestrictions
{
	public class AITileRestriction
	{
		public List<EntityID> TilesToUse = new List<EntityID>();

		public AITileRestriction (params EntityID[] tilesToUse)
		{
			AddRestrictions (tilesToUse);
		}

		public bool IsValid (EntityID entity)
		{
			return CollectionUtil.IsEmpty(TilesToUse) || TilesToUse.Contains (entity);
		}

		/// <summary>
		/// The empty squares next to the pond's tiles where the tile may go; none for a tile the
		/// restriction rules out.
		/// </summary>
		public IEnumerable<Tuple<int, int>> GetValidCoordinates (EntityID tile)
		{
			if (!IsValid (tile)) {
				return new Tuple<int, int>[0];
			}
			// A pond tile without Coordinates counts as standing at (0, 0); an empty pond gives no
			// squares.
			var occupied = Finder.FindOrThrow<ZenOfflineMatch> ().Pond.Children.Select (a => a.GetAttributeValue (ZenAttributes.Coordinates, new Coordinates (0, 0))).ToList ();
			// Distinct merges shared neighbours: tiles at (0,0) and (1,1) both border (1,0) and
			// (0,1), giving six squares rather than eight.
			return occupied.SelectMany (a => new[] { a + new Coordinates (0, 1), a + new Coordinates (1, 0), a + new Coordinates (0, -1), a + new Coordinates (-1, 0) })
				.Where (a => !occupied.Contains (a)).Distinct ().Select (a => Tuple.Create (a.x, a.y)).ToList ();
		}

		public void AddRestrictions (params EntityID[] tileIds)
		{
			    // Duplicate ids are kept but do not change IsValid.
			    TilesToUse.AddRange (tileIds);

		}

		public void ClearRestrictions ()
		{
			TilesToUse.Clear ();
		}
	}
}
