/*
 * Entity-list selection that also exposes read-only attributes of revealed entities, keyed by
 * EntityID.
 */
using solnerex.core.attributes;
using System.Collections.Generic;

namespace solnerex.core.match.selection {
	public interface IRevealChoice : IEntityListSelection {
		IDictionary<EntityID, ReadOnlyAttributes> RevealedEntities { get; }
	}
}
