/*
 * Records which dialog button was clicked, with -1 meaning none yet. Only a change marks the
 * component dirty.
 */
using solnerex.core.data.composition;

public class DialogReturnData : VersionedDataComponent {
	int unsafeClickedButtonIndex = -1;
	public int ClickedButtonIndex {
		get { return unsafeClickedButtonIndex; }
		set { if (unsafeClickedButtonIndex != value) { unsafeClickedButtonIndex = value; markDirty(); } }
	}
}
