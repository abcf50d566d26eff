using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientEvents
{
    /// <summary>
    /// An event which is matched if any of its subevents matches
    /// </summary>
    public class OrClientEvent : ClientEvent
    {
        /// <summary>
        /// An empty array never matches, and nested Or events are matched recursively.
        /// </summary>
        [JsonName("subevents")]
        private readonly ClientEvent[] subevents;
        
        public readonly System.Collections.ObjectModel.ReadOnlyCollection<ClientEvent> Subevents;

        public OrClientEvent(ClientEvent[] subevents)
        {
            this.subevents = subevents;
            // Wraps the array without copying it; a null array throws here.
            Subevents = new System.Collections.ObjectModel.ReadOnlyCollection<ClientEvent>(this.subevents);
        }
    }
}
