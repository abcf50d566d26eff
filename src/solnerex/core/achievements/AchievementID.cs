using System;
using core.data.JSON;

namespace solnerex.core.achievements
{
    /// <summary>
    /// Typed ID for achievements (quests, titles), serialized like a string. Empty stands for no
    /// achievement.
    /// </summary>
    [Serializable, SerializedLike(typeof(string))]
    public class AchievementID : solnerex.core.ids.TypedID<AchievementID>
    {
        public static readonly AchievementID Empty = new AchievementID(Guid.Empty);

        public AchievementID(string id) : base(id) { }
        public AchievementID(Guid id) : base(id) { }
    }
}
