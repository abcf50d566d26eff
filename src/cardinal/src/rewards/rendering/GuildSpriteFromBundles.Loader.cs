using solnerex.u5bundles.bundles;
using UnityEngine;

namespace cardinal.src.rewards.rendering {
	public partial class GuildSpriteFromBundles {
		/// <summary>
		/// Shows the loaded sprite, or the error sprite if the load failed; the image stays
		/// hidden while there is no sprite.
		/// </summary>
		private void handleLoader () {
			if ( this.loader.State == BundleLoader<Sprite>.States.Loaded ) {
				this.image.sprite = this.loader.Asset;
			} else if ( this.loader.State == BundleLoader<Sprite>.States.Error ) {
				this.image.sprite = this.errorSprite;
			}
			this.image.enabled = this.image.sprite != null;
		}
	}
}
