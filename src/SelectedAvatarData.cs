using solnerex.core.archetypes;
using solnerex.core.data.composition;

/// <summary>
/// The avatar picked in the avatar picker, and whether the server has taken the pick.
/// </summary>
public class SelectedAvatarData : VersionedDataComponent
{
    private readonly VersionedProperty<ArchetypeComponent> _Avatar;
    private readonly VersionedProperty<bool> _Completed;

    public SelectedAvatarData(bool forcePick)
    {
        ForcePick = forcePick;
        _Avatar = new VersionedProperty<ArchetypeComponent>(markDirty);
        _Completed = new VersionedProperty<bool>(markDirty, false);
    }

    /// <summary>True when the player must pick: the picker then offers no way back.</summary>
    public bool ForcePick { get; private set; }

    public ArchetypeComponent Avatar
    {
        get { return _Avatar.Value; }
        set { _Avatar.Value = value; }
    }

    public bool Completed
    {
        get { return _Completed.Value; }
        set { _Completed.Value = value; }
    }
}
