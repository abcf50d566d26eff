/*
 * Hands out the provider's active tournaments in round-robin order, one per GetNext call, and
 * keeps the last returned position in currentIndex so the next call resumes just after it.
 */
using solnerex.core.asynctournament;

namespace cardinal.landing
{
    /// <summary>
    /// Cycles through the provider's active tournaments, handing out one at a time and skipping
    /// those not entered or concluded.
    /// </summary>
    public class GauntletRotatorEnumerator
    {
        private readonly AsyncTournamentsProvider tournamentsProvider;

        public GauntletRotatorEnumerator(AsyncTournamentsProvider tournamentsProvider)
        {
            this.tournamentsProvider = tournamentsProvider;
        }

        /// <summary>
        /// Position of the last tournament returned. A value of -1 means none has been returned
        /// yet, so the next scan starts at index 0.
        /// </summary>
        private int currentIndex = -1;

        public AsyncTournamentDefinition GetNext()
        {
            AsyncTournamentDefinition next = null;

            for(int i = 0; i < tournamentsProvider.ActiveTournaments.Count && next == null; ++i)
            {
                // The index wraps around the list. With 3 tournaments and currentIndex 1, the
                // candidates are 2, 0, then 1. An empty list skips the loop and yields null.
                int index = (currentIndex + i + 1) % tournamentsProvider.ActiveTournaments.Count;
                var candidateTournament = tournamentsProvider.ActiveTournaments[index];
                switch(tournamentsProvider.GetTournamentState(candidateTournament.ID))
                {
                    case States.NotEntered:
                    //fallthrough
                    case States.Concluded:
                        continue;
                    default:
                        next = candidateTournament;
                        currentIndex = index;
                        break;
                }
            }

            if(next == null)
                currentIndex = -1;

            return next;
        }
    }
}
