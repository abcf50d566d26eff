/*
 * On each model change, loads the deck avatar's cropped tile image into an asset bundle texture,
 * or clears the texture when there is no avatar image.
 */
using cardinal.src.assetBundles;
using cardinal.src.cardsScreen.data;
using cardinal.cards.data;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
	public class SelectedAvatarRenderer : VersionedSubscriber<DeckAvatar>
	{
		[SerializeField] private AssetBundleTexture abt;
		[SerializeField] private string pathFormat = "{0}_avatar_decktilecrop_png";

		protected override void dirtyUpdate()
		{
			CardImageData cardImage;
			if (model != null && model.Avatar != null && model.Avatar.TryGetOne(out cardImage))
			{
				if (string.IsNullOrEmpty(cardImage.Image))
				{
					// An avatar that has an image component but no image name is logged and
					// treated as having no image.
					Debug.LogError("Avatar CardImage is null or empty: " + model.Avatar.ArchetypeID);
					abt.LoadAsset(null);
				}
				else
				{
					// The whole formatted path is lowercased. For example, image "Foo" becomes
					// "foo_avatar_decktilecrop_png".
					abt.LoadAsset(string.Format(pathFormat, cardImage.Image).ToLower());
				}
			}
			else
			{
				abt.LoadAsset(null);
			}
		}
	}
}
