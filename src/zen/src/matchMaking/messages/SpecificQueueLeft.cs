/*
 * Network message carrying one queue name, read from the queueName JSON key.
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.matchmaking.messages;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class SpecificQueueLeft: NetworkMessageEvent
    {
        [JsonName("queueName")]
        public string QueueName;
    }
}
