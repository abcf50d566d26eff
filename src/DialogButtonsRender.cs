/*
 * On each dirtyUpdate, hands the dialog's button list to the sibling VersionedListRenderer, which
 * draws the buttons.
 */
using solnerex.core.data;
using solnerex.core.events;
using solnerex.core.input.click;
using UnityEngine;

[RequireComponent(typeof(VersionedListRenderer))]
public class DialogButtonsRender : VersionedSubscriber<DialogButtonsData> {
	VersionedListRenderer list;
	void Awake() {
		list = this.transform.GetComponentOrThrow<VersionedListRenderer>();
	}

	protected override void dirtyUpdate() {
		list.Model = model.Buttons;
	}
}
