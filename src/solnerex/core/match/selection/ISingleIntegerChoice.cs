/*
 * Selection node for one nullable integer, with a preview of the node each number leads to.
 */
namespace solnerex.core.match.selection {
	public interface ISingleIntegerChoice : ISelectionNode {
		int? SelectedNumber { get; }
		void Select(int selection);
        ISelectionNode PeekNode(int number);
	}
}
