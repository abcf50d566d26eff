/*
 * Starts play by making the first of the match's sorted players active, then yields a turn action
 * for that player whose factory builds a PlayerTurn when called.
 */
using System;
using System.Collections.Generic;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.src.match.offlinePlay.Entities;
using System.Linq;

namespace zen.src.match.offlinePlay.actions
{
	public class StartGamePhase : OfflineAction
	{
		public StartGamePhase ()
		{
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			// Identity ordering: the sorted list passes through unchanged, so the first sorted
			// player starts.
			Func<List<OfflinePlayerEntity>, IEnumerable<OfflinePlayerEntity>> orderPlayers = a => a;
			var match = (ZenOfflineMatch)this.match;

			var playerOrdering = orderPlayers (
				match.GetSortedPlayers());
			// First throws if the match has no players.
			EntityID startingPlayerID = playerOrdering.First ().EntityID;
			yield return macroAction (new SetActivePlayer (startingPlayerID));

			yield return macroAction (new TurnAction (startingPlayerID, () => {
				return new PlayerTurn (match, startingPlayerID);
			}));
		}
	}
}
