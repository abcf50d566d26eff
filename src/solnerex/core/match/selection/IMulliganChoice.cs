/*
 * Selection node holding a nullable mulligan decision and a method that makes it.
 */
namespace solnerex.core.match.selection {
	public interface IMulliganChoice : ISelectionNode {
		bool? MulliganChoice { get; }
		void MakeMulliganChoice(bool mulligan);
	}
}
