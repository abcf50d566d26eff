/*
 * Keeps prompt text, prompt variables and button labels in versioned holders so observers can spot
 * changes by comparing Version. Text and label holders get a callback that sets a dirty flag, and
 * reading Version turns a pending flag into one increment plus the variable map's own version.
 * Text changes raise OnPromptChange from the setter; label holders call handleButtonLabelChange,
 * which marks dirty and raises OnButtonLabelChange.
 */
using UnityEngine;
using solnerex.core.localization;

/// A versioned version of a `SelectionPromptModel`.
/// 
/// - uses `versioning`: so it changes as we change it, to allow for dirty checking
/// - derived from `SelectionPromptModel`: so it can be used wherever a normal one is.
/// 
public class VersionedSelectionPromptModel : SelectionPromptModel, IVersionedModel
{
    // MARK: Specific Events 
    public event System.Action OnPromptChange;
    private void handlePromptChange()
    {
        if (OnPromptChange != null) OnPromptChange();
    }
    public event System.Action OnButtonLabelChange;
    private void handleButtonLabelChange()
    {
        markDirty();
        if (OnButtonLabelChange != null) OnButtonLabelChange();
    }
    
    // MARK: Values
    private readonly VersionedProperty<string> _Text;
    public readonly VersionedMap<string, object> VersionedPromptVars;
    private readonly ReadOnlyDictionary<string, object> _PromptVars;
    private readonly VersionedProperty<string> _ContinueLabel;
    private readonly VersionedProperty<string> _CancelLabel;

    public override string Text
    {
        // While IsPromoting is true, Text reads as empty even though the stored text is kept.
        get { return IsPromoting ? string.Empty : _Text.Value; }
        set { if (_Text.Value != value) { _Text.Value = value; handlePromptChange(); } }
    }
    public override ReadOnlyDictionary<string, object> PromptVars 
    {
        get { return _PromptVars; }
        // Null empties the map, anything else replaces its contents; the getter always returns the
        // same read-only wrapper built in the constructor.
        set { if (value == null) VersionedPromptVars.Clear(); else VersionedPromptVars.Set(value); }
    }
    public override string ContinueLabel 
    {
        get { return _ContinueLabel.Value; }
        set { _ContinueLabel.Value = value; }
    }
    public override string CancelLabel
    {
        get { return _CancelLabel.Value; }
        set { _CancelLabel.Value = value; }
    }

    public VersionedSelectionPromptModel()
    {
        _Text = new VersionedProperty<string>(markDirty, string.Empty);
        _ContinueLabel = new VersionedProperty<string>(handleButtonLabelChange, null);
        _CancelLabel = new VersionedProperty<string>(handleButtonLabelChange, null);
        VersionedPromptVars = new VersionedMap<string, object>();
        _PromptVars = new ReadOnlyDictionary<string, object>(VersionedPromptVars);
    }

    // MARK: Dirtying
    private bool dirty;
    private ulong version = 1;

    private void markDirty()
    {
        dirty = true;
    }

    public virtual ulong Version
    {
        get
        {
            // Many markDirty calls between two reads give one increment: version starts at 1, and
            // three text changes followed by a read give 2 plus the map's version.
            if (dirty)
            {
                ++version;
                dirty = false;
            }
            // Adding the map's version makes the result move when the variables change, even if
            // nothing here was marked dirty.
            return version + VersionedPromptVars.Version;
        }
    }
}
