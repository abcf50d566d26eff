/*
 * Field-less event with no data; only its type tells it apart.
 */
namespace solnerex.core.eventTriggers.clientEvents
{
    public class Nop : ClientEvent
    {
        public Nop()
        {
        }
    }
}
