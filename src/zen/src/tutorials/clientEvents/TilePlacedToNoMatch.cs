using solnerex.core.eventTriggers.clientEvents;

namespace zen.src.tutorials.clientEvents
{
    /// <summary>
    /// A lake tile placed where no edge matches a neighbour's colour; any TilePlacedToNoMatchTrigger
    /// matches this event.
    /// </summary>
    public class TilePlacedToNoMatch : ClientEvent
    {
    }
}
