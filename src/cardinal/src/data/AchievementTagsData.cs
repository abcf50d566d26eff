using hydra.attributes;
using hydra.enums;
using solnerex.core.attributes;

namespace cardinal.src.data
{
    /// <summary>
    /// The entity's achievement tags, from the achievement tags attribute, as a set.
    /// </summary>
    public class AchievementTagsData : AttributeAsSet<AchievementTags>
    {
        public AchievementTagsData(ReadOnlyAttributes attributes)
            : base(attributes.GetAttribute<AchievementTags[]>(HydraAttributes.AchievementTags))
        {
        }
    }
}
