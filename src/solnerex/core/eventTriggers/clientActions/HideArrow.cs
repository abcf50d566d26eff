/*
 * Client action holding an ArrowID under the JSON key "handle", which identifies the arrow it
 * refers to.
 */
using solnerex.core.eventTriggers;
using solnerex.core.localization;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class HideArrow : ClientAction
    {
        [JsonName("handle")]
        public readonly ArrowID Handle;

        public HideArrow(ArrowID handle)
        {
            Handle = handle;
        }
    }
}
