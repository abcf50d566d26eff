/*
 * Holds versioned slide-alignment state: a current alignment starting at Left, an optional
 * previous alignment and an animating flag, each wrapped in a VersionedProperty that is handed
 * markDirty.
 */
using solnerex.core.data.composition;

public class DraftSlideData : VersionedDataComponent
{
    private readonly VersionedProperty<Align?> _Previous;
    private readonly VersionedProperty<Align> _Current;
    private readonly VersionedProperty<bool> _Animating;

    public DraftSlideData()
    {
        _Previous = new VersionedProperty<Align?>(markDirty);
        _Current = new VersionedProperty<Align>(markDirty, Align.Left);
        _Animating = new VersionedProperty<bool>(markDirty, false);
    }

    public Align Previous
    {
        get
        {
            // An unset previous alignment falls back to Current, so before any assignment, with
            // Current at Left, Previous reads Left.
            Align? previous = _Previous.Value;
            return previous.HasValue ? previous.Value : Current;
        }

        set
        {
            _Previous.Value = value;
        }
    }

    public Align Current
    {
        get
        {
            return _Current.Value;
        }

        set
        {
            _Current.Value = value;
        }
    }

    public bool Animating
    {
        get
        {
            return _Animating.Value;
        }

        set
        {
            _Animating.Value = value;
        }
    }
}
