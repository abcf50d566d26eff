/*
 * Purchase dialog bound to one story: Open records the story and starts the dialog, which offers
 * only that story's products. The store registration nag may show first. After a successful
 * purchase, the bought stories are refreshed, the landing screen is told it is being left, and the
 * StoryLanding scene is reloaded with the selected story.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.login.anonymous.commands;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.stories.data;
using cardinal.store.ui;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.iap.store;
using hydra.enums;

namespace cardinal.src.stories.storylanding
{
	public class OpenStoryPurchaseDialog : StoriesPurchaseDialog
	{
		private StoryRootComponent selectedStory;

		protected override void start()
		{
			base.start();

			// Assigned after base.start, so this value is the one in place once the base setup has
			// run.
			specifiedChoiceDialog = "StorePurchaseDialogGrid";
		}
		
		/// <summary>
		/// Empty until Open supplies a story.
		/// </summary>
		public override IEnumerable<HydraProductData> Products => selectedStory == null
			? Enumerable.Empty<HydraProductData>()
			: products.GetStoryProductsByStoryName(selectedStory.StoryName);

		protected override IEnumerator onPurchaseSuccess(HydraProductData product)
		{
			yield return base.onPurchaseSuccess(product);

			yield return Stories.Find().CompleteStoryPurchase(product);
		}

		public void Open(StoryRootComponent story)
		{
			selectedStory = story;

			OnClick();
		}

		protected override IEnumerator onClick()
		{
			if (ShowStoreRegistrationNag.ShouldShow())
			{
				yield return new ShowStoreRegistrationNag();
			}

			yield return base.onClick();
		}

		protected override IEnumerator onPostPurchase(HydraProductData product, bool success)
		{
			if (success == true)
			{
				Finder.FindOrThrow<LandingNavigationAuthority>().SignalLeaving();

				yield return new ChangeScene(SceneName.StoryLanding).Then(new LoadSelectedStory(selectedStory));
			}
		}
	}
}
