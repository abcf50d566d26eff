using JsonFx.Json;

namespace solnerex.core.timers
{
    //an incredibly simple wrapper class, specifically for JSON serializer and Server Communications

    public class NamedTimer
    {
        /// <summary>
        /// Pairs a timer ID with its name as sent by the server.
        /// </summary>
        [JsonName("id")] public TimerID ID;
        [JsonName("name")] public string Name;
    }
}
