/*
 * A typed archetype identifier built from a string or a Guid and marked to serialize as a plain
 * string.
 */
using System;
using core.data.JSON;

namespace solnerex.core.archetypes
{
    [Serializable, SerializedLike(typeof(string))]
    public class ArchetypeID : solnerex.core.ids.TypedID<ArchetypeID>
    {
        public ArchetypeID(string id) : base(id) { }
        public ArchetypeID(Guid id) : base(id) { }
    }
}
