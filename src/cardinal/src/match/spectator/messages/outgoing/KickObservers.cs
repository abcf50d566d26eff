using core.data.JSON;
using solnerex.core.account;
using solnerex.core.match;
using JsonFx.Json;

namespace cardinal.src.match.spectator.messages.outgoing
{
    /// <summary>
    /// Asks the server to remove observers from the given game. A null list removes them all; the
    /// server answers with StopBeingObservedBy for those it removed.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class KickObservers
    {
        [JsonName("gameID")]
        public readonly GameID GameID;
        [JsonName("accountIDs")]
        public readonly AccountID[] AccountIds;

        public KickObservers(GameID gameID, AccountID[] accountIds)
        {
            GameID = gameID;
            AccountIds = accountIds;
        }
    }
}
