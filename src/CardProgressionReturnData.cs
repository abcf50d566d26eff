/*
 * Holds the pair of archetypes a player picks in the card progression dialog. Setting either
 * property to a different value marks the data dirty before storing it, and Commit sets Committed
 * only once both are set.
 */
using cardinal.src.assets;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.input;
using solnerex.core.input.click;

public class CardProgressionReturnData : DialogReturnData {

    private ArchetypeComponent _UpgradeFrom;
    private ArchetypeComponent _UpgradeTo;

    public CardProgressionReturnData() {}

    public ArchetypeComponent UpgradeFrom {
        get { return _UpgradeFrom; }
        set {
            if (_UpgradeFrom != value) {
                markDirty();
                _UpgradeFrom = value;
            }
        }
    }

    public ArchetypeComponent UpgradeTo {
        get { return _UpgradeTo; }
        set {
            if (_UpgradeTo != value) {
                markDirty();
                _UpgradeTo = value;
            }
        }
    }

    public bool Committed { get; private set; }

    /// <summary>
    /// Throws InvalidOperationException if either side is null. On success Committed becomes true,
    /// and nothing here clears it again.
    /// </summary>
    public void Commit() {
        if (UpgradeFrom == null) throw new System.InvalidOperationException("UpgradeFrom is not set.");
        if (UpgradeTo == null) throw new System.InvalidOperationException("UpgradeTo is not set.");

        Committed = true;
    }
}
