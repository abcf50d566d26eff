using solnerex.core.data.composition;
using hydra.enums;

/// <summary>
/// The race picked in the avatar picker (or carried by a racial reward).
/// </summary>
public class SelectedRace : VersionedDataComponent
{
    private readonly VersionedProperty<Races> _Selected;

    public SelectedRace(Races selected)
    {
        _Selected = new VersionedProperty<Races>(markDirty, selected);
    }

    public Races Selected
    {
        get { return _Selected.Value; }
        set { _Selected.Value = value; }
    }
}
