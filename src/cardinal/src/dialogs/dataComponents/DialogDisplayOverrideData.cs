/*
 * Immutable data component carrying a single DialogSize value within a dialog's data composition.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dialogs.dataComponents {
	public class DialogDisplayOverrideData : DataComponent {
		public readonly DialogSize Size;
		public DialogDisplayOverrideData(DialogSize size) {
			Size = size;
		}
	}
}
