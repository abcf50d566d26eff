namespace zen.src.leaderboards {
    using core.data.JSON;
    using JsonFx.Json;

    /// <summary>
    /// One page of a scoreboard, in the order asked for, answering the GetScoreboard of the same
    /// request id.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class Scoreboard : NetworkMessageEvent {
        [JsonName("requestID")]
        public int requestID;

        [JsonName("scores")]
        public ScoreboardEntry[] scores;
    }
}
