/*
 * Decides whether a collection of attributes satisfies an AttributePredicate and returns the
 * verdict as a single bool.
 */
using solnerex.core.attributes;
using solnerex.core.tips.network.jsonTypes;
using System.Collections.Generic;

namespace solnerex.core.tips.data
{
	public interface ITipAttributeComparer
	{
		bool Compare(IEnumerable<IAttribute> attributes, AttributePredicate predicate);
	}
}
