/*
 * Single-integer choice tied to a source entity, offering a list of localizable text options.
 */
using solnerex.core.localization;

namespace solnerex.core.match.selection {
	public interface ICustomChoice : ISingleIntegerChoice {
		System.Collections.Generic.IList<LocalizableText> Choices { get; }
		EntityID SourceEntity { get; }
	}
}
