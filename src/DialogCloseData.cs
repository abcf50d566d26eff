/*
 * Dialog data whose Allow flag is always true, so the close button shows.
 */
using solnerex.core.data.composition;

public class DialogCloseData : VersionedDataComponent {
	public bool Allow { get { return true; } }
}
