/*
 * Extends ListData with one selected item and an OK button that is enabled only while that item is
 * non-null and present in the list.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
public class ListSelectData : ListData {
	public readonly SimpleDialogButtonModel OKButton;

	public ListSelectData(IVersionedList items, SimpleDialogButtonModel okButton, object selectedItem) : base(items) {
		this.OKButton = okButton;
		// Holding the selection in a versioned property lets selection changes mark this component
		// dirty.
		this._SelectedItem = new VersionedProperty<object>(markDirty, selectedItem);
		updateOKButton();
	}

	readonly VersionedProperty<object> _SelectedItem;
	public object SelectedItem {
		get { return _SelectedItem.Value; }
		private set { _SelectedItem.Value = value; }
	}

	void updateOKButton() {
		OKButton.Enabled = SelectedItem != null && Items != null && Items.Contains(SelectedItem);
	}

	public void SetSelection(IEnumerable<object> selection) {
		// Only the first selection is kept. A null or empty selection clears it and disables the
		// OK button.
		this.SelectedItem = selection == null ? null : selection.FirstOrDefault();
		updateOKButton();
	}
}
