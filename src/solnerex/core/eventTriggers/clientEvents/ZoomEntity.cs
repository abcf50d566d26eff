/*
 * Event matched by ZoomTrigger; a null EntityID matches any trigger entity, otherwise the IDs must
 * compare equal.
 */
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class ZoomEntity : ClientEvent
    {
        [JsonName("entityID")]
        public readonly EntityID EntityID;

        public ZoomEntity(EntityID entityID)
        {
            EntityID = entityID;
        }
    }
}
