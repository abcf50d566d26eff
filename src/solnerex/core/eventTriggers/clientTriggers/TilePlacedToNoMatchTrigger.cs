using solnerex.core.eventTriggers.clientEvents;
using zen.src.tutorials.clientEvents;

namespace solnerex.core.eventTriggers.clientTriggers
{
    /// <summary>
    /// Raised when a tile is about to be placed with no matching edge; any TilePlacedToNoMatch
    /// event matches.
    /// </summary>
    public class TilePlacedToNoMatchTrigger : ClientTrigger
    {
        protected override bool matches(ClientEvent clientEvent)
        {
            return clientEvent is TilePlacedToNoMatch;
        }
    }
}
