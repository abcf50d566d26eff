/*
 * Client action that names an entity, an indicator string and a boolean value, each under its own
 * JSON key; all three are fixed at construction.
 */
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class SetIndicator : ClientAction
    {
        [JsonName("entityID")]
        public readonly EntityID EntityID;

        [JsonName("indicator")]
        public readonly string Indicator;

        [JsonName("value")]
        public readonly bool Value;

        public SetIndicator(EntityID entityID, string indicator, bool value)
        {
            EntityID = entityID;
            Indicator = indicator;
            Value = value;
        }
    }
}
