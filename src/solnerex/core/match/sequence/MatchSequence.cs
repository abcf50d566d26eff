/*
 * A finished, named sequence of elements with its ID and attributes. The constructor copies the
 * given elements into this list, so later changes to the source list do not reach it.
 */
using System.Collections.Generic;

using solnerex.core.attributes;

namespace solnerex.core.match.sequence
{
    public class MatchSequence : List<SequenceElement>
    {
        public readonly SequenceID SequenceID;
        public readonly string Name;
        public readonly IHasAttributes Attributes;

        public MatchSequence(SequenceID sequenceID, string name, IHasAttributes attributes, IList<SequenceElement> elements)
            : base(elements)
        {
            this.SequenceID = sequenceID;
            this.Name = name;
            this.Attributes = attributes;
        }
    }
}
