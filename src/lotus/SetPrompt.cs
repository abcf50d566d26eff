/*
 * A client action holding one boolean, serialized under the JSON name "enabled" and fixed at
 * construction.
 */
using solnerex.core.commands;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using JsonFx.Json;

namespace lotus {
    public class SetPrompt : ClientAction {
        [JsonName("enabled")]
        public readonly bool Enabled;

        public SetPrompt(bool enabled) {
            Enabled = enabled;
        }
    }
}
