/*
 * Carries a timer's fields as exchanged with the server in JSON, and formats them as a multi-line
 * string for logging.
 */
using JsonFx.Json;
using solnerex.core.wargServer;

namespace solnerex.core.timers
{
    //A Simple Wrapper Class containing all the fields for a TimerModel
    public class SerializableTimer
    {
        [JsonName("id")] public TimerID ID;
        [JsonName("changeRate")] public long ChangeRate;
        [JsonName("initialDuration")] public long InitialDuration;
        [JsonName("maxDuration")] public long MaxDuration;
        [JsonName("lastModified")] public WargTime LastModified;
        [JsonName("events")] public SerializableTimerEvent[] Events;
        public override string ToString()
        {
            // Events is shown as its count, or as the word null when the array is missing, and
            // that count ends the header line.
            string eventsStr = string.Format("SerializedTimer({0})\n   InitialDuration:{1}\n   MaxDuration:{2}\n   LastModified:{3}\n   ChangeRate:{4}\n   Events:{5}", 
                ID, InitialDuration, MaxDuration, LastModified, ChangeRate, Events == null ? "null" : Events.Length.ToString());
            if (Events != null)
            {
                // Adds one line per event with its name and remaining time, so three events add
                // three lines after the header.
                for (int i = 0; i < Events.Length; ++i)
                {
                    eventsStr += string.Format("\n  Event: {0} remaining: {1}",
                                               Events[i].name, Events[i].remainingTime);
                }
            }
            return eventsStr;
        }
    }
}
