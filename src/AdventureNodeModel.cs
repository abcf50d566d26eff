/*
 * Immutable snapshot of one node on an adventure map, filled once by its constructor;
 * AdventureMapModel builds these from opponent data.
 */
using System;
using System.Collections.ObjectModel;
using solnerex.core.archetypes;
using hydra.enums;

public class AdventureNodeModel
{
    public readonly int Index;
    public readonly AdventureNodeType Type;
    public readonly AdventureNodeState State;
    public readonly bool IsLocked;
    public readonly string Image;
    public readonly int FailCount;
    public readonly ArchetypeID Avatar;
    public readonly ReadOnlyCollection<Colors> Colors;
    public readonly string AvatarName;
    public readonly AchievementTitleData Title;
    public readonly bool FeaturedGame;

    public AdventureNodeModel(int index, AdventureNodeType type, AdventureNodeState state, bool isLocked, string image, int failCount, ArchetypeID avatar, Colors[] colors, string avatarName, AchievementTitleData title, bool featuredGame)
    {
        Index = index;
        Type = type;
        State = state;
        IsLocked = isLocked;
        Image = image;
        FailCount = failCount;
        Avatar = avatar;
        AvatarName = avatarName;
        Title = title;
        FeaturedGame = featuredGame;
        // ReadOnlyCollection wraps the caller's array rather than copying it, so later changes to
        // that array show through Colors. A null array leaves Colors null, not empty.
        if (colors != null)
        {
            Colors = new ReadOnlyCollection<Colors>(colors);
        }
        else
        {
            Colors = null;
        }
    }
}
