/*
 * JSON shape of one history entity: its mutable attribute set under "attrs", its entity ID under
 * "id", and its serialized effects under "effects".
 */
using System;
using solnerex.core.attributes;
using solnerex.core.match;
using JsonFx.Json;

namespace game.src.match.history.serialization
{
    // Serializable representation of hydra.match.history.PlayHistoryEntity.
    //
    public class SerializablePlayHistoryEntity
    {
        [JsonName("attrs")]
        public MutableAttributes Attrs;

        [JsonName("id")]
        public EntityID ID;

        [JsonName("effects")]
        public SerializablePlayHistoryEffect[] Effects;
    }
}
