using solnerex.core.achievements;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;
using hydra.enums;

/// <summary>
/// A title (an achievement) shown in a data composition, given by its achievement id; its text
/// and flags are read from the known achievements.
/// </summary>
public class AchievementTitleData : DataComponent
{
    public readonly AchievementID TitleID;

    public AchievementTitleData(AchievementID titleID)
    {
        TitleID = titleID;
    }

    /// <summary>
    /// Empty when no title is set or the id is not among the known achievements.
    /// </summary>
    public string LocalizedTitle
    {
        get
        {
            ReadOnlyAttributes attributes = achievement;
            return attributes == null ? string.Empty : L.LT((string)attributes.GetAttribute<LocalizableText>(HydraAttributes.AssociatedTitle).Value);
        }
    }

    /// <summary>
    /// Empty when no title is set or the id is not among the known achievements.
    /// </summary>
    public string LocalizedDescription
    {
        get
        {
            ReadOnlyAttributes attributes = achievement;
            return attributes == null ? string.Empty : L.LT((string)attributes.GetAttribute<LocalizableText>(HydraAttributes.Description).Value);
        }
    }

    /// <summary>
    /// Null when the achievement is unknown or carries no rarity.
    /// </summary>
    public Rarities? Rarity
    {
        get
        {
            ReadOnlyAttributes attributes = achievement;
            return attributes == null ? null : attributes.GetAttribute<Rarities?>(HydraAttributes.HydraRarity).Value;
        }
    }

    /// <summary>
    /// A missing or null AdvancedTitle flag counts as false.
    /// </summary>
    public bool IsAdvanced
    {
        get
        {
            ReadOnlyAttributes attributes = achievement;
            return attributes != null && attributes.GetAttribute<bool?>(HydraAttributes.AdvancedTitle).Value == true;
        }
    }

    private ReadOnlyAttributes achievement
    {
        get
        {
            AchievementComponent component;
            if (TitleID != null && Achievements.Find().All.TryGetValue(TitleID, out component))
            {
                return (ReadOnlyAttributes)component;
            }
            return null;
        }
    }
}
