/*
 * Runs the first-pack purchase tutorial in the store scene. Start checks the pref and the gold
 * price of the one-item pack of set 1, and starts storeTutorial only if the player can afford it.
 * The coroutine puts the packs tile in tutorial mode and waits for SceneIntroCompleted. It then
 * opens the tile, prompts inside the store dialog, and polls the tile's purchase flag and the
 * owned pack count. Finally it turns tutorial mode off and points at the packs button.
 */
using System.Collections;
using System.Linq;
using cardinal.data;
using cardinal.preferences;
using cardinal.src.commerce;
using cardinal.src.data;
using cardinal.src.dialogs;
using cardinal.src.packOpening;
using cardinal.src.packsStore;
using cardinal.ui;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine;

namespace cardinal.src.tutorials
{
	class StoreTutorial : MonoBehaviour
	{
		[SerializeField]
		StoreTileButton packsTileButton;
		[SerializeField]
		GameObject purchaseButtonDoinker;
		[SerializeField]
		GameObject packsButtonDoinker;
		[SerializeField]
		GameObject backButtonInstantiator;
		[SerializeField]
		RectTransform promptRoot;
		[SerializeField]
		AnimatedPrompt tutorialPrompt;
		bool sceneIntroComplete;

		public bool ShowingPackStoreTutorial { get; private set; }

		/// <summary>
		/// Archetype of the pack the tutorial expects to be bought; it is set in Start before the
		/// coroutine begins.
		/// </summary>
		public ArchetypeID TutorialProduct { get; private set; }


		void Awake()
		{
			packsButtonDoinker.SetActive(false);
		}

		void Start()
		{
			if (Prefs.ShowPackTutorial)
			{
				var products = ProductsProvider.Find();
				var product =
						products.PackProducts.First(x => x.ItemCount == 1 && x.GetOne<HydraCardSetData>()?.CardSet == 1);
				TutorialProduct = product.ArchetypeID;
				var virtualPrice = product.GetVirtualPrice(hydra.enums.CurrencyNames.Gold);
				
				if (virtualPrice != null && virtualPrice.CanAfford)
				{
					StartCoroutine(storeTutorial());
				}
				else
				{
					Debug.LogWarning("Ignoring pack purchase tutorial, user has insufficient gold");
				}
			}
		}

		public void SceneIntroCompleted()
		{
			sceneIntroComplete = true;
		}

		IEnumerator storeTutorial()
		{
			ShowingPackStoreTutorial = true;

			var packs = Finder.FindOrThrow<OwnedPacksProvider>().Model;
			var startingPacksCount = packs.TotalCount;
			var dialogs = Finder.FindOrThrow<DialogLocator>();

			//Start tutorial animation
			backButtonInstantiator.SetActive(false);
			packsTileButton.IsTutorial = true;
			packsTileButton.DoinkerData = new DoinkerDataComponent(purchaseButtonDoinker, Vector3.zero);

			while (!sceneIntroComplete)
			{
				yield return null;
			}

			packsTileButton.OnClick();

			StoreContentInstantiator dialog;
			while (!Finder.TryFind(out dialog))
			{
				yield return null;
			}

			GameObjectUtil.Instantiate(tutorialPrompt, dialog.TutorialRoot).Show(new AnimatedPrompt.Model()
				{
					Text = "tutorial.store.buypack",
					HasVO = true,
					AutoClose = false
				});

			//Wait for buy button to be pressed
			while (!packsTileButton.PurchaseInProgress)
			{
				yield return null;
			}

			// Waiting first for the flag to rise and then for it to fall follows one full purchase
			// attempt.
			while (packsTileButton.PurchaseInProgress)
			{
				yield return null;
			}

			//Wait for purchase to work
			while (packs.TotalCount == startingPacksCount)
			{
				yield return null;
			}

			// Reached only once the owned pack count differs from the count recorded at the start,
			// so a purchase that adds no packs keeps the tutorial waiting.
			packsTileButton.IsTutorial = false;
			Prefs.ShowPackStoreTutorial.Set(false);

			packsButtonDoinker.SetActive(true);
			GameObjectUtil.Instantiate(tutorialPrompt, promptRoot).Show(
				new AnimatedPrompt.Model()
					{
						Text = "tutorial.store.openpack",
						HasVO = true,
						AutoClose = true
					});

			ShowingPackStoreTutorial = false;
		}
	}
}
