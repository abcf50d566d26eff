/*
 * Contract that tests a sequence of attributes against an AttributePredicate and returns a bool
 * result.
 */
using solnerex.core.attributes;
using solnerex.core.tips.network.jsonTypes;
using System.Collections.Generic;

namespace solnerex.core.tips.data {
    public interface ITipAttributeComparer {
        bool Compare(IEnumerable<IAttribute> attributes, AttributePredicate predicate);
    }
}
