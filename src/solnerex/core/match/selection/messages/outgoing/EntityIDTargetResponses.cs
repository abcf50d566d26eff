using JsonFx.Json;
using solnerex.core.match;

namespace solnerex.core.match.selection.messages.outgoing
{
    /// <summary>
    /// The chosen entity together with the targets picked for it, in the order they were asked.
    /// </summary>
    public class EntityIDTargetResponses
    {
        [JsonName("entityID")]
        public EntityID entityID;

        [JsonName("targetResponses")]
        public TargetResponse[] targetResponses;
    }
}
