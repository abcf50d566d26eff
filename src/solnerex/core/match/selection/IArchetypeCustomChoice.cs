/*
 * Single-integer choice tied to a source entity, with buttons described as MutableAttributes
 * entries.
 */
using System.Collections.Generic;
using solnerex.core.attributes;

namespace solnerex.core.match.selection {
	public interface IArchetypeCustomChoice : ISingleIntegerChoice {
		EntityID SourceEntity { get; }
		IList<MutableAttributes> Buttons { get; }
	}
}
