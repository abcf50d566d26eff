/*
 * JSON message carrying one queue name, set by the constructor and serialized as queueName.
 */
using core.data.JSON;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class LeaveSpecificQueue
    {
        [JsonName("queueName")]
        public string QueueName;
        public LeaveSpecificQueue(string name)
        {
            QueueName = name;
        }
    }
}
