using solnerex.core.attributes;

namespace solnerex.core.achievements.serialization
{
    /// <summary>
    /// An achievement as the server sends it: its id and its attributes.
    /// </summary>
    public class SerializableAchievement
    {
        public AchievementID AchievementID;
        public ReadOnlyAttributes Attributes;
    }
}
