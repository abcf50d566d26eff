/*
 * Shows a card's tile sprite from an asset bundle. On each change the bundle name is built by
 * inserting the card's basic image name into the path format, and the asset name is set to that
 * image. spriteRef is shown while the loader has no asset.
 */
namespace cardinal.src.card
{
	using cardinal.cards.data;
	using cardinal.src.assetBundles;
	using UnityEngine;
	using UnityEngine.UI;

	public class CardTileSpriteLoader : VersionedSubscriber<CardImageData>
	{
		[SerializeField]
		private Image imageContainer;

		[SerializeField]
		private string assetPathFormat = "{0}_tile_sprites_png";

		[SerializeField]
		private Sprite spriteRef;

		[SerializeField]
		private string spriteName;

		private MultiSpriteBundleLoader<Sprite> loader;

		private void Awake()
		{
			loader = new MultiSpriteBundleLoader<Sprite>(new solnerex.u5bundles.bundles.caching.ComponentTracker(this), assetPathFormat + "_" + spriteName, null);
		}

		protected override void dirtyUpdate()
		{
			// With the default format, an image named foo gives the bundle name
			// foo_tile_sprites_png.
			loader.BaseAssetName = string.Format(assetPathFormat, model.BasicImage);
			loader.AssetName = model.BasicImage;

			imageContainer.sprite = loader.Asset ?? spriteRef;
		}
	}
}
