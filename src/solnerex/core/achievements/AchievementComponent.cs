using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace solnerex.core.achievements
{
    /// <summary>
    /// An achievement (quest or title) in a data composition: its id, its name and the attributes
    /// the server sent for it.
    /// </summary>
    public class AchievementComponent : DataComponent
    {
        public readonly AchievementID AchievementID;
        public readonly LocalizableText Name;
        public readonly ReadOnlyAttributes Attributes;

        public AchievementComponent(AchievementID achievementID, LocalizableText name, ReadOnlyAttributes attributes = null)
        {
            AchievementID = achievementID;
            Name = name;
            Attributes = attributes;
        }

        public ReadOnlyAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return Attributes.GetAttribute(definition);
        }

        public static explicit operator ReadOnlyAttributes(AchievementComponent achievement)
        {
            return achievement.Attributes;
        }
    }
}
