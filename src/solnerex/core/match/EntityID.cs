/*
 * Typed identifier for entities, built from a string or a Guid.
 */
using solnerex.core.ids;
using System;

namespace solnerex.core.match
{
    public class EntityID : TypedID<EntityID>
    {
        public EntityID(string id) : base(id) { }
        public EntityID(Guid id) : base(id) { }
    }
}
