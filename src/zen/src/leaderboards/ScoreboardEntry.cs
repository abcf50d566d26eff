namespace zen.src.leaderboards {
    using JsonFx.Json;

    /// <summary>
    /// One account's line on a scoreboard.
    /// </summary>
    public class ScoreboardEntry {
        [JsonName("rank")]
        public int rank;

        [JsonName("screenname")]
        public string screenname;

        [JsonName("score")]
        public int score;
    }
}
