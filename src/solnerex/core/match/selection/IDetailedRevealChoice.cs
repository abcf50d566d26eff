/*
 * Entity-list selection whose revealed serialized entities are exposed both as a list and keyed by
 * EntityID. It also carries a count for each EntityID.
 */
using System.Collections.Generic;
using solnerex.core.match.messages;

namespace solnerex.core.match.selection {
	public interface IDetailedRevealChoice : IEntityListSelection {
		IList<SerializedEntity> RevealedEntities { get; }
        IDictionary<EntityID,int> ValidTargetCounts { get; }
        IDictionary<EntityID, SerializedEntity> RevealedEntitiesByID { get; }
	}
}
