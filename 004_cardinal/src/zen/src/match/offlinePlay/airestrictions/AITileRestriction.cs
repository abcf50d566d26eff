using System;
using System.Collections.Generic;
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

		/// <summary>
		/// An empty list means no restriction, so every tile is valid.
		/// </summary>
		public bool IsValid (EntityID entity)
		{
			return CollectionUtil.IsEmpty(TilesToUse) || TilesToUse.Contains (entity);
		}

		/// <summary>
		/// Duplicates are kept; they do not change the result of IsValid.
		/// </summary>
		public void AddRestrictions (params EntityID[] tileIds)
		{
			    TilesToUse.AddRange (tileIds);

		}

		/// <summary>
		/// After clearing, the AI may play any tile again.
		/// </summary>
		public void ClearRestrictions ()
		{
			TilesToUse.Clear ();
		}
	}
}
