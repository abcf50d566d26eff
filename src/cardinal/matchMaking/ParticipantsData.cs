using JsonFx.Json;

namespace cardinal.matchMaking
{
    /// <summary>
    /// The two players of a play-by-mail match, read from the JSON text of the match's
    /// "participantData" option.
    /// </summary>
    public class ParticipantsData
    {
        public readonly Participant Player1;
        public readonly Participant Player2;

        public ParticipantsData(string json)
        {
            Players players = JSON.Deserialize<Players>(json);
            Player1 = players.Player1;
            Player2 = players.Player2;
        }

        public class Players
        {
            [JsonName("player1")]
            public Participant Player1;

            [JsonName("player2")]
            public Participant Player2;
        }
    }
}
