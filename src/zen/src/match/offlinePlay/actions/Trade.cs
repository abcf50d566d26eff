/*
 * Swaps one rainbow-colored entity for a supply entity of the requested color, using two MoveCard
 * macro actions. Each goes to the LocalPlayerUiPlayArea of the other's grandparent. The swap
 * happens at most once.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using System.Linq;
using solnerex.core.match;
using zen.enums;

namespace zen.src.match.offlinePlay.actions
{
	public class Trade : OfflineAction
	{
		public Trade ()
		{
		}

		public override IEnumerable<OfflineAction> execute ()
		{
			TradeTargets tTarget = TradeTargets.TradeEntityTarget;
			int tradedNumber = 0;
			var match = (ZenOfflineMatch)this.match;
			var player = (ZenOfflinePlayer) match.entities[tAction.SourceEntity];
			// Under the true key are entities whose grandparent is the playmat, and under false
			// are all others; if either group is empty, its indexer below throws
			// KeyNotFoundException.
			var groupedEntities = Entities.ToLookup(entity => entity.Parent.Parent == match.Playmat).ToDictionary(group => group.Key, group => group.ToList());
			List<OfflineEntity> playerEntities = groupedEntities[true];
			List<OfflineEntity> supplyEntities = groupedEntities [false];
			List<OfflineAction> actionsList = new List<OfflineAction> ();
			foreach (var entity in playerEntities)
			{
				// An entity with no Color attribute reads as White and is skipped.
				if (entity.GetAttributeValue(ZenAttributes.Color, zen.enums.Colors.White) == zen.enums.Colors.Rainbow)
				{
					// First throws if no supply entity has the requested color.
					EntityID lantern = supplyEntities.First(supply => supply.GetAttributeValue(ZenAttributes.Color, zen.enums.Colors.White) == tAction.ColorToTrade).EntityID;
					yield return macroAction (new MoveCard (s => {
						s.addSourceEntities(entity.EntityID);
						s.addDestinationEntities(match.entities[match.entities[lantern].Parent.Parent.EntityID].GetID(ZenAttributes.LocalPlayerUiPlayArea)); }));
					yield return macroAction(new MoveCard(s =>
					{
						s.addSourceEntities(lantern);
						s.addDestinationEntities(match.entities[match.entities[entity.EntityID].Parent.Parent.EntityID].GetID(ZenAttributes.LocalPlayerUiPlayArea));
					}));
					// Only the first rainbow entity is traded; with none, nothing is yielded.
					yield break;
				}
			}
		}
	}
}
