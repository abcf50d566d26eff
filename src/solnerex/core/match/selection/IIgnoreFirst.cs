/*
 * Selection node exposing a single IgnoreFirst flag.
 */
namespace solnerex.core.match.selection {
	public interface IIgnoreFirst : ISelectionNode {
		bool IgnoreFirst { get; }
	}
}
