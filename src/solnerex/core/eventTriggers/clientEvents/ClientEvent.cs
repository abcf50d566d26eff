/*
 * Abstract base for all client events, type-hinted on "name"; ToString returns a fixed label
 * unless a subclass overrides it.
 */
using core.data.JSON;

namespace solnerex.core.eventTriggers.clientEvents
{
    [TypeHinting("name")]
    public abstract class ClientEvent
    {
        protected ClientEvent()
        {
        }

        public override string ToString()
        {
            return "ClientEvent";
        }
    }
}
