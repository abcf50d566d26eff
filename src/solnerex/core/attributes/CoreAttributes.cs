using solnerex.core.localization;
using solnerex.core.products;

namespace solnerex.core.attributes
{
    /// <summary>
    /// Attribute definitions shared by every game of the framework, under the same numbers the
    /// games' own tables give them.
    /// </summary>
    public static class CoreAttributes
    {
        public static AttributeDefinition<LocalizableText> Name = new AttributeDefinition<LocalizableText>(10140);
        public static AttributeDefinition<RewardDefinition[]> Rewards = new AttributeDefinition<RewardDefinition[]>(10630);
        public static AttributeDefinition<bool?> IsDeleted = new AttributeDefinition<bool?>(10130);
    }
}
