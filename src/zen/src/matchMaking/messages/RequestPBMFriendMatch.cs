/*
 * Message built by RequestFriendMatch and written to the session, serialised under the JSON keys
 * participants, ai, aiLevel and expansion.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class RequestPBMFriendMatch
    {
        [JsonName("participants")]
        public AccountID[] participants;

        /// <summary>
        /// Number of AI players requested; it receives RequestFriendMatch's aiCount.
        /// </summary>
        [JsonName("ai")]
        public int ai;

        [JsonName("aiLevel")]
        public int aiLevel;

        [JsonName("expansion")]
        public bool expansion;

        public RequestPBMFriendMatch (AccountID[] participants, int ai, int aiLevel, bool expansion)
        {
            this.participants = participants;
            this.ai = ai;
            this.aiLevel = aiLevel;
            this.expansion = expansion;
        }
    }
}
