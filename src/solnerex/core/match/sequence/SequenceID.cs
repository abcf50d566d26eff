using System;

using solnerex.core.ids;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.match.sequence
{
    /// <summary>
    /// Identifies a sequence; the parser pairs StartSequence and StopSequence by this ID.
    /// </summary>
    public class SequenceID : TypedID<SequenceID>
    {
        public SequenceID(string id)
            : base(id)
        {
        }

        public SequenceID(Guid id)
            : base(id)
        {
        }
    }
}
