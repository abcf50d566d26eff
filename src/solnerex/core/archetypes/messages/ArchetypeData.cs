/*
 * JSON message pairing an archetype ID with its read-only attributes under the "archetypeID" and
 * "attributes" keys.
 */
using solnerex.core.attributes;
using JsonFx.Json;

namespace solnerex.core.archetypes.messages
{
    public class ArchetypeData
    {
        [JsonName("attributes")]
        public ReadOnlyAttributes Attributes { get; set; }

        [JsonName("archetypeID")]
        public ArchetypeID ArchetypeID { get; set; }
    }
}
