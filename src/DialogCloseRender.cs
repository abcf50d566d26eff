/*
 * Shows the close button according to DialogCloseData, and on a primary click on this transform
 * dispatches a CloseDialogRequest.
 */
using solnerex.core.data;
using solnerex.core.events;
using solnerex.core.input.click;
using UnityEngine;
using cardinal.src.dialogs;

public class DialogCloseRender : VersionedSubscriber<DialogCloseData> {
	#region Close Button
	[SerializeField] GameObject closeButton = null;
	#endregion

	/// <summary>
	/// The button stays hidden until the first dirtyUpdate applies the model's Allow value.
	/// </summary>
	void Awake() {
		closeButton.SetActive(false);
	}

	protected override void start() {
		base.start();
		this.transform.AddListener<ClickedEvent>(handleClick);
	}

	protected override void dirtyUpdate() {
		closeButton.SetActive(model.Allow);
	}

	void handleClick(ClickedEvent evt) {
		if (ClickUtil.IsPrimaryPress(evt)) {
			this.transform.DispatchEvent(new CloseDialogRequest());
		}
	}
}
