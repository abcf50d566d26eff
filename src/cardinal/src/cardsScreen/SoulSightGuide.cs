/*
 * Shows the soul gem selling tutorial on the cards screen when the scene fades in. Instead of the
 * standard fade, fadeIn waits until a CollectionViewer exists and then checks the guide
 * preference. If the preference is on, the guide shows when the player has enough extra sellable
 * cards; otherwise it loads the wallet and checks the ore count. Showing the guide activates the
 * doinker object and shows the tutorial message tied to that preference. It then waits for any
 * press before clearing and hiding the doinker.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using cardinal.src.scenes.transitions;
using solnerex.core;
using solnerex.core.settings;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.animation;
using solnerex.core.animation.commands;
using solnerex.core.input;
using solnerex.core.data.async;
using cardinal.src.tutorials.commands;
using solnerex.core.archetypes;
using cardinal.preferences;
using cardinal.src.match.data;

using hydra.commerce;

namespace cardinal.src.cardsScreen
{
	class SoulSightGuide : HandleSceneTransition
	{
		[SerializeField]
		private Instantiator soulModeDoinker = null;
		/// <summary>
		/// Both thresholds are inclusive: exactly 200 ore or exactly 10 extras is enough to show
		/// the guide.
		/// </summary>
		private int numGemsToTriggerTutorial = 200;
		private int numSellableCardsToTriggerTutorial = 10;

		
		public override int FadeInLayer { get { return 9; } }
		public override int FadeOutLayer { get { return 9; } }
		
		// Don't need much of the standard behavior, just wait until the collection viewer exists
		protected override IEnumerator fadeIn()
		{
			while(Finder.TryFind<CollectionViewer>() == null)
			{
				yield return null;
			}

			checkForTutorial();
		}

		private void checkForTutorial()
		{
			if( Prefs.ShowSoulGemSellingGuide.Get().Get() )
			{
				SinglesCommerceProvider provider = Finder.FindOrThrow<SinglesCommerceProvider>();
				if(provider.TotalExtras >= numSellableCardsToTriggerTutorial)
				{
					showOnboarding();
				}
				else
				{
					// The ore check needs the wallet to load first, so it runs as a coroutine
					// instead of inline.
					StartCoroutine( checkSoulGems() );
				}
			}
		}

		private IEnumerator checkSoulGems()
		{
			WalletProvider walletProvider = Finder.FindOrThrow<WalletProvider>();
			new LoadAsyncData(walletProvider).Execute();
			// The wallet is read only after Initialized turns true, following the load started on
			// the line above.
			yield return new WaitUntil( () => walletProvider.Initialized );
			int oreCount = walletProvider.Wallet.GetOne<OreData>().Value;
			if(oreCount >= numGemsToTriggerTutorial)
			{
				showOnboarding();
			}
		}

		public void showOnboarding()
		{
			if(soulModeDoinker != null)
			{
				soulModeDoinker.gameObject.SetActive(true);
			}
			new ShowTutorialMessage(Prefs.ShowSoulGemSellingGuide, "tutorial.soulGems.VO3").Execute();
			StartCoroutine( waitForInput() );
		}

		private IEnumerator waitForInput()
		{
			InputManager input = InputManager.Find();
			while(!input.AnyPressStarted)
			{
				yield return null;
			}
			// The spawned children are destroyed before the object is hidden, so a later
			// showOnboarding starts with an empty doinker.
			GameObjectUtil.DestroyAllChildren(soulModeDoinker.transform);
			soulModeDoinker.gameObject.SetActive(false);
		}
	}
}
