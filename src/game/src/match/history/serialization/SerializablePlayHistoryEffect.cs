/*
 * JSON shape of one effect under the keys "effectType" and "amount". The type is kept as an
 * unparsed string, and the amount may be null.
 */
using System;
using hydra.enums;
using JsonFx.Json;

namespace game.src.match.history.serialization
{
    // Serializable representation of hydra.match.history.PlayHistoryEffect.
    //
    public class SerializablePlayHistoryEffect
    {
        [JsonName("effectType")]
        public String EffectType;

        [JsonName("amount")]
        public int? Amount;
    }
}
