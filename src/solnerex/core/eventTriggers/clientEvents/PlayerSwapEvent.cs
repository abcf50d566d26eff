/*
 * Field-less event; PlayerSwapTrigger matches any instance of it.
 */
namespace solnerex.core.eventTriggers.clientEvents
{
    public class PlayerSwapEvent : ClientEvent
    {
        public PlayerSwapEvent()
        {
        }
    }
}
