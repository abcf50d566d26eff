/*
 * Entity-list selection that rates each entity with a TargetStrength hint.
 */
using solnerex.core.match.selection.messages;

namespace solnerex.core.match.selection {
	public interface IHintedEntitySelection : IEntityListSelection {
        TargetStrength HintStrength(EntityID entity);
	}
}
