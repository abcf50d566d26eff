/*
 * Incoming network message, sent unthrottled, whose JSON "schedules" array is read into a list of
 * level perk schedules.
 */
using cardinal.src.personalProgression.data;
using core.data.JSON;
using JsonFx.Json;
using System.Collections.Generic;

namespace cardinal.src.cardProgression.messages.incoming
{
    [SolnerexJsonMessage(throttled: false)]
    public class AllLevelPerkSchedules : NetworkMessageEvent
    {
        [JsonName("schedules")]
        public List<LevelPerkSchedule> Schedules;
    }
}
