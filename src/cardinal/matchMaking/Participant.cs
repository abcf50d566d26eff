using JsonFx.Json;
using solnerex.core.account;

namespace cardinal.matchMaking
{
    /// <summary>
    /// One player of a play-by-mail match, as the match's "participantData" option names it.
    /// </summary>
    public class Participant
    {
        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("username")]
        public string Username;
    }
}
