/*
 * Loads a bundle image named from the product's item count through the assigned asset-bundle
 * texture; with the default format, a count of 3 loads "pack-3".
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.assetBundles;

namespace cardinal.src.store.ui {
	[RequireComponent(typeof(Image))]
	public class StoreBundleImage : Subscriber<HydraProductData> {
		[SerializeField] AssetBundleTexture abt;
		Image image;
		[SerializeField] string imageFormat = "pack-{0}";

		void Awake() {
			image = base.GetComponent<Image>();
		}

		protected override void modelChanged() {
			var textureName = string.Format(imageFormat, this.model.ItemCount);
			abt.LoadAsset(textureName);
		}
	}
}
