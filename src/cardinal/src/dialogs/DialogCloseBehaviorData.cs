/*
 * Carries two read-only flags telling a dialog whether a modal click or the Escape key closes it;
 * DialogCloseBehaviorSubscriber applies them.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dialogs {
	public class DialogCloseBehaviorData : DataComponent {
		public readonly bool CloseOnModalClick;
		public readonly bool CloseOnEscape;

		public DialogCloseBehaviorData(bool closeOnModalClick, bool closeOnEscape) {
			this.CloseOnModalClick = closeOnModalClick;
			this.CloseOnEscape = closeOnEscape;
		}
	}
}
