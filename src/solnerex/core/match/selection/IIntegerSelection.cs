/*
 * Single-integer choice constrained by exposed Min and Max bounds.
 */
namespace solnerex.core.match.selection {
	public interface IIntegerSelection : ISingleIntegerChoice {
		int Min { get; }
		int Max { get; }
	}
}
