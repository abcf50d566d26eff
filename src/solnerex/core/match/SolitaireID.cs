/*
 * Typed identifier for solitaire instances, created from a string or a Guid through the TypedID
 * base.
 */
using System;

using solnerex.core.ids;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

namespace solnerex.core.match
{
    public class SolitaireID : TypedID<SolitaireID>
    {
        public SolitaireID(string id)
            : base(id)
        {
        }

        public SolitaireID(Guid id)
            : base(id)
        {
        }
    }
}
