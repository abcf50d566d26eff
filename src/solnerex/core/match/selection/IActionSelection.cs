/*
 * Selection node that offers SelectableAction entries and tracks the chosen AbilityID. It can also
 * preview the node a given ability would lead to.
 */
using System.Collections.Generic;

namespace solnerex.core.match.selection {
	public interface IActionSelection : ISelectionNode {
		AbilityID SelectedAbility { get; }
		IEnumerable<SelectableAction> AvailableAbilities { get; }
		void Select(AbilityID selection);
		void Unselect();
		ISelectionNode PeekNode(AbilityID abilityID);
	}
}
