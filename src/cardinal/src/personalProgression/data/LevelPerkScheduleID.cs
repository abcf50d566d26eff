using JsonFx.Json;
using solnerex.core.archetypes;

namespace cardinal.src.personalProgression.data
{
    /// <summary>
    /// One entry of a level-perk schedule: the perk card and the player level it is gained at.
    /// </summary>
    public class LevelPerkScheduleID
    {
        [JsonName("archetypeID")]
        public ArchetypeID ArchetypeID;

        [JsonName("level")]
        public int Level;
    }
}
