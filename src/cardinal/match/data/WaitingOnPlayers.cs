/*
 * Tracks which of a fixed set of players are still awaited. BeginWait marks all of them, Ready
 * removes one, and EndWait clears the rest. Version follows the underlying set, so observers see
 * each change.
 */
using solnerex.core.match;
using System.Linq;

namespace cardinal.match.data
{
    public class WaitingOnPlayers : IVersionedModel
    {
        private readonly EntityID[] players;
        private readonly VersionedSet<EntityID> waitingOn;

        public WaitingOnPlayers(params EntityID[] players)
        {
            this.players = players;
            waitingOn = new VersionedSet<EntityID>();
        }

        public bool Waiting
        {
            get { return waitingOn.Any(); }
        }

        public void BeginWait()
        {
            waitingOn.Set(players);
        }

        public void EndWait()
        {
            waitingOn.Clear();
        }

        public void Ready( EntityID player )
        {
            waitingOn.Remove( player );
        }

        public bool IsReady( EntityID player )
        {
            // A player counts as ready whenever it is absent from the set, including before
            // BeginWait and for players outside the fixed list.
            return !waitingOn.Contains( player );
        }

        public ulong Version
        {
            get { return waitingOn.Version; }
        }
    }
}
