/*
 * Node for choosing entity IDs. It exposes available, previous and forced lists, select and
 * unselect calls, minimum and maximum counts, and a preview of the node each entity leads to.
 */
using System.Collections.Generic;

namespace solnerex.core.match.selection
{
	public interface IEntityListSelection : ISelectionNode
	{
		IList<EntityID> AvailableSelections { get; }
		IList<EntityID> PreviousSelections { get; }
        IList<EntityID> ForcedSelections { get; }
		void Select(EntityID entity);
		void Unselect(EntityID entity);
		int MaxToSelect { get; }
		int MinToSelect { get; }

		ISelectionNode PeekNode (EntityID entityID);
	}
}
