/*
 * Places this transform at half the dialog height, above center, or below it when footer is set;
 * for example, height 4 gives y 2 or -2.
 */
using UnityEngine;

public class DialogHeightToPosition : VersionedSubscriber<DialogHeightData> {
	[SerializeField] bool footer = false;

	protected override void dirtyUpdate() {
		Vector3 pos = this.transform.localPosition;
		pos.y = model.Height / (footer ? -2 : 2);
		this.transform.localPosition = pos;
	}
}
