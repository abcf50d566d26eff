/*
 * Loads a card image into an AssetBundleTexture when the model is dirty. The path is the model's
 * Image inserted into pathFormat and lowercased, so "Fire" with "cards/{0}" gives "cards/fire". An
 * empty Image is skipped.
 */
namespace cardinal.ui.renderers {

	using UnityEngine;

	using cardinal.src.assetBundles;

	using cardinal.cards.data;


	public class CardImageToBundleTexture
		: VersionedSubscriber<CardImageData>
	{
		[SerializeField]
		private AssetBundleTexture abt;

		[SerializeField]
		private string pathFormat = "{0}";


		protected override void dirtyUpdate() {
			var src = this.Model.Image;
			if (!string.IsNullOrEmpty(src))
				abt.LoadAsset(string.Format(this.pathFormat, src).ToLower());
		}
	}

}
