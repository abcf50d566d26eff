/*
 * Shows the profile's total collection fraction both as the fill of an Image and as a whole-number
 * percentage text.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.profile.data;

internal class ProfileCollectionPieRenderer : VersionedSubscriber<ProfileData> {
	[SerializeField] private Image image = null;
	[SerializeField] private Text text = null;

	protected override void dirtyUpdate() {
		if (this.image == null) {
			this.image = this.gameObject.GetComponent<Image>();
			Debug.LogError("Image was not serialized", this.gameObject );
		}
		this.image.fillAmount = this.model.Profile.Collection.TotalPercent;
		// P0 multiplies by 100 and rounds to no decimals, so a fill of 0.456 prints as 46 percent.
		this.text.text = string.Format("{0:P0}", this.image.fillAmount);
	}
}
