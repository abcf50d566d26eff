/*
 * Shows the default sprite until a bundle loader, given an asset name from the model, reports a
 * loaded sprite, which then replaces it.
 */
using cardinal.src.dailyGoals.data;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dailyGoals.rendering
{
	//Subscriber for display of Quest Giver achievement image
	[RequireComponent(typeof(Image))] 
	public partial class QuestGiverSubscriber : Subscriber<AchievementImageData>
	{
		[SerializeField] private bool isComplete = false;
		[SerializeField] private Sprite defaultSprite;
		[SerializeField] private Sprite errorSprite;
		[SerializeField]
		private string assetPathFormat = "{0}_questGiver_images_png";
		
		private  BundleLoader<Sprite> loader;
		private  Image image;
		
		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out image);
			
			loader = new BundleLoader<Sprite>(new ComponentTracker(this), assetPathFormat, handleLoader);
			
			image.sprite = defaultSprite;
		}
		
		protected override void modelChanged ()
		{
			// isComplete picks the post- or pre-completion name; handleLoader, passed to the
			// loader, applies the result.
			loader.AssetName = isComplete ? model.PostCompletion : model.PreCompletion;
		}

		private void handleLoader()
		{
			// Any state other than Loaded keeps the current sprite.
			if (loader.State == BundleLoader<Sprite>.States.Loaded)
				image.sprite = loader.Asset;
		}
	}
}
