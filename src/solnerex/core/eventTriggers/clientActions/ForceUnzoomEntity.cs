/*
 * Client action naming one entity by EntityID under "entityID"; it holds the same data as
 * ForceZoomEntity.
 */
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class ForceUnzoomEntity : ClientAction
    {
        [JsonName("entityID")]
        public readonly EntityID EntityID;

        public ForceUnzoomEntity(EntityID entityID)
        {
            EntityID = entityID;
        }
    }
}
