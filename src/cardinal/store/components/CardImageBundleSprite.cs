/*
 * Loads a Sprite through a BundleLoader for the CardImageData model's Image name, using
 * assetPathFormat, for the required Image component.
 */
using cardinal.cards.data;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.components
{
	[RequireComponent(typeof(Image))]
	public partial class CardImageBundleSprite : Subscriber<CardImageData>
	{
		[SerializeField]
		private string assetPathFormat = "{0}_png";

		[SerializeField]
		private Sprite errorSprite = null;

		private Image image;
		private BundleLoader<Sprite> loader;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out image);
			// The Image starts hidden while no sprite is set.
			image.enabled = false;
			loader = new BundleLoader<Sprite>(new ComponentTracker(this), assetPathFormat, handleLoader);
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			// Each model change retargets the same loader instead of creating a new one.
			loader.AssetName = model.Image;
		}
	}
}
