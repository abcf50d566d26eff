/*
 * On each model change, sets whether the close-on-modal-click and close-on-Escape components on
 * this transform are enabled, matching the two flags.
 */
using cardinal.dialogs;

namespace cardinal.src.dialogs {	
	public class DialogCloseBehaviorSubscriber : Subscriber<DialogCloseBehaviorData> {
		protected override void modelChanged() {
			base.modelChanged();
			GameObjectUtil.GetComponentForced<DialogCloseOnModalClick>(transform).enabled = model.CloseOnModalClick;
			GameObjectUtil.GetComponentForced<DialogCloseOnEscape>(transform).enabled = model.CloseOnEscape;
		}
	}
}
