/*
 * Holds a dialog's button models and whether the dialog may be closed from the corner or by modal
 * cancel. Every constructor funnels into the two-argument one, which copies the buttons into a
 * VersionedList. Version adds that list's version, so button changes count as changes here.
 */
using System.Collections.Generic;
using solnerex.core.data;
using solnerex.core.data.composition;

public class DialogButtonsData : VersionedDataComponent {
    #region Constructor
    public DialogButtonsData() : this(null) {}

    public DialogButtonsData(params SimpleDialogButtonModel[] buttons) : this(false, (IEnumerable<SimpleDialogButtonModel>)buttons) { }
    public DialogButtonsData(bool cornerClosable, params SimpleDialogButtonModel[] buttons) : this(cornerClosable, (IEnumerable<SimpleDialogButtonModel>)buttons) { }
    public DialogButtonsData(IEnumerable<SimpleDialogButtonModel> buttons) : this(false, buttons) { }

    bool allowModalCancel = false;
    public DialogButtonsData(bool cornerClosable, IEnumerable<SimpleDialogButtonModel> buttons) {
        this.Buttons = new VersionedList<SimpleDialogButtonModel>(buttons);
        this.CornerClosable = cornerClosable;
        // Modal cancel starts out matching corner closability, but unlike CornerClosable it can be
        // changed later.
        this.allowModalCancel = cornerClosable;
    }
    #endregion

    public readonly bool CornerClosable;
    public readonly VersionedList<SimpleDialogButtonModel> Buttons;
    public bool AllowModalCancel {
		get { return allowModalCancel; }
		// Only a real change marks the component dirty.
		set { if (allowModalCancel != value) { allowModalCancel = value; markDirty(); } }
	}

    public override ulong Version { get { return base.Version + Buttons.Version; } }
}
