using System.Collections.Generic;
using JsonFx.Json;

namespace cardinal.src.personalProgression.data
{
    /// <summary>
    /// A level-perk schedule as the server sends it: its perk cards with their levels.
    /// </summary>
    public class LevelPerkSchedule
    {
        [JsonName("perks")]
        public List<LevelPerkScheduleID> Perks = new List<LevelPerkScheduleID>();
    }
}
