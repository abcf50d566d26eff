/*
 * Event that ClientTrigger.Matches rejects for every trigger, before any subclass check.
 */
namespace solnerex.core.eventTriggers.clientEvents
{
    public class NeverClientEvent : ClientEvent
    {
        public NeverClientEvent()
        {
        }
    }
}
