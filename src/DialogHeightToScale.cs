/*
 * Stretches this transform's vertical scale to the dialog height, leaving x and z unchanged.
 */
using UnityEngine;

public class DialogHeightToScale : VersionedSubscriber<DialogHeightData> {
	protected override void dirtyUpdate() {
		Vector3 scale = this.transform.localScale;
		scale.y = model.Height;
		this.transform.localScale = scale;
	}
}
