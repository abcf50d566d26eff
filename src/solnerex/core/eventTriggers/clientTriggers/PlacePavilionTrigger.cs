using solnerex.core.eventTriggers.clientEvents;
using zen.src.tutorials.clientEvents;

namespace solnerex.core.eventTriggers.clientTriggers
{
    /// <summary>
    /// Raised when the player makes a pavilion choice; matches a PlacePavilionChoice event of
    /// the same choice, or of any choice when the event names none.
    /// </summary>
    public class PlacePavilionTrigger : ClientTrigger
    {
        private readonly int choice;

        public PlacePavilionTrigger(int choice)
        {
            this.choice = choice;
        }

        protected override bool matches(ClientEvent clientEvent)
        {
            PlacePavilionChoice ce = clientEvent as PlacePavilionChoice;
            return ce != null && (ce.Choice == null || ce.Choice == choice);
        }
    }
}
