/*
 * Resolves the pile entity named PileName for a player index taken from the parent
 * PlayerOrientationObject.
 */
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using zen.match.data;
using zen.enums;
using zen.data;

namespace zen.src.zen.match.pile
{
	public class ZenPlayerPileObject : ZenEntityObject
	{
		public int PlayerIndex = -1;
		public string PileName = string.Empty;
		bool setIndex = false;

		protected override EntityComponent getEntity()
		{
			// Read only on the first call, overwriting any inspector value; a negative index
			// returns no entity.
			if (!setIndex)
			{
				PlayerIndex = gameObject.GetComponentInParent<PlayerOrientationObject>().PlayerIndex;
				setIndex = true;
			}
			if(PlayerIndex >= 0)
			{
				return entities.GetPlayerPile(PlayerIndex, PileName);
			}
			
			return null;
		}

	}
}
