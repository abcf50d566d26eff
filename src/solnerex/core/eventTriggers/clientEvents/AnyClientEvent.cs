/*
 * Wildcard event: ClientTrigger.Matches returns true for it before any subclass check.
 */
namespace solnerex.core.eventTriggers.clientEvents
{
    public class AnyClientEvent : ClientEvent
    {
        public AnyClientEvent()
        {
        }
    }
}
