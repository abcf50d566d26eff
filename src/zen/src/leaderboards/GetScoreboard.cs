namespace zen.src.leaderboards {
    using core.data.JSON;
    using JsonFx.Json;
    using solnerex.core.account;

    /// <summary>
    /// Asks for one page of a scoreboard; answered by a Scoreboard with the same request id, or by
    /// LeaderBoardQueryFailed.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetScoreboard : NetworkMessageEvent {
        [JsonName("requestID")]
        public readonly int RequestID;

        [JsonName("descending")]
        public readonly bool Descending;

        [JsonName("offset")]
        public readonly int Offset;

        [JsonName("count")]
        public readonly int Count;

        [JsonName("boardName")]
        public readonly string BoardName;

        [JsonName("accountIDs")]
        public readonly AccountID[] AccountIDs;

        public GetScoreboard(int requestID, bool descending, int offset, int count, string boardName, AccountID[] accountIDs) {
            RequestID = requestID;
            Descending = descending;
            Offset = offset;
            Count = count;
            BoardName = boardName;
            AccountIDs = accountIDs;
        }
    }
}
