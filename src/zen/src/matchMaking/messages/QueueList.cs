/*
 * Network message listing queues, each with a name and a string-to-string options map, read from
 * the queues, name and options JSON keys.
 */
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.matchmaking.messages;

namespace zen.src.matchMaking.messages
{

    [SolnerexJsonMessage(false)]
    public class QueueList : NetworkMessageEvent
    {
        [JsonName("queues")]
        public List<QueueInformation> Queues;
    }

    public class QueueInformation
    {
        [JsonName("name")]
        public string Name;

        [JsonName("options")]
        public Dictionary<string, string> Options;
    }


}
