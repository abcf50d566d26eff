using solnerex.u5bundles.bundles;
using UnityEngine;

namespace cardinal.store.components
{
	public partial class CardImageBundleSprite
	{
		/// <summary>
		/// Shows the loaded sprite, or the error sprite if the load failed; the image stays
		/// disabled while there is no sprite.
		/// </summary>
		private void handleLoader()
		{
			if (loader.State == BundleLoader<Sprite>.States.Loaded)
			{
				image.sprite = loader.Asset;
			}
			else if (loader.State == BundleLoader<Sprite>.States.Error)
			{
				image.sprite = errorSprite;
			}
			image.enabled = image.sprite != null;
		}
	}
}
