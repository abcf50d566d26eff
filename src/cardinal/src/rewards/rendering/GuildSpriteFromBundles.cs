/*
 * Shows a guild sprite loaded from asset bundles. Awake hides the Image and creates a BundleLoader
 * that takes assetPathFormat and reports back through handleLoader. Each model change hands the
 * guild name to the loader as AssetName.
 */
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.util;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering {
	[RequireComponent ( typeof ( Image ) )]
	public partial class GuildSpriteFromBundles : Subscriber<GuildNameData> {
		[SerializeField]
		private string assetPathFormat = "{0}_png";

		[SerializeField]
		private Sprite errorSprite;

		private Image image;
		BundleLoader<Sprite> loader;

		private void Awake () {
			this.GetComponentOrThrow ( out this.image );
			this.loader = new BundleLoader<Sprite> ( new ComponentTracker ( this ), this.assetPathFormat, this.handleLoader );
			this.image.enabled = false;
			this.image.sprite = null;
		}

		protected override void modelChanged () {
			this.loader.AssetName = this.model.Value;
		}
	}
}
