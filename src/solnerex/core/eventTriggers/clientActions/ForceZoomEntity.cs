/*
 * Client action naming one entity by EntityID under the JSON key "entityID", with no other data.
 */
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class ForceZoomEntity : ClientAction
    {
        [JsonName("entityID")]
        public readonly EntityID EntityID;

        public ForceZoomEntity(EntityID entityID)
        {
            EntityID = entityID;
        }
    }
}
