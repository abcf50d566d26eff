/*
 * Whenever the card image model is marked dirty, builds a path under "Complex_Cards/" from the
 * premium or basic image name and asks the material loader for it.
 */
using cardinal.cards.data;
using cardinal.src.assetBundles;
using UnityEngine;

namespace cardinal.src.assetBundles
{
	[RequireComponent(typeof(Renderer))]
	public class CardinalImageBundleMaterial : VersionedSubscriber<CardImageData>
	{
		[SerializeField]
		private bool premiumSupported = false;
		[SerializeField]
		private AssetBundleMaterial bundleMaterialLoader;

		private string cardPath = "Complex_Cards/{0}";

		protected override void dirtyUpdate()
		{
			// With premiumSupported true and model.Image "X", the request is "Complex_Cards/X";
			// otherwise BasicImage is used.
			var image = premiumSupported ? string.Format(cardPath, model.Image) : string.Format(cardPath, model.BasicImage);
			bundleMaterialLoader.LoadAsset(image);
		}
	}
}
