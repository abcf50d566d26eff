/*
 * Base dialog for one-time-purchase products that waits until the product list and the store
 * catalog are ready before calling the subclass hook, and records each bought product as
 * Purchased. Start runs the subclass start hook, then begins getProducts; each click reruns
 * getProducts under a spinner before the base click handling. A successful purchase refreshes
 * products and runs the base success handling in parallel behind a click shield, then may show a
 * promo code.
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.ui;
using solnerex.core.settings.config.definitions;
using solnerex.core.commands;
using solnerex.iap.store;
using cardinal.preferences;
using cardinal.src.crossMarketing.commands;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.store.data;

namespace cardinal.src.store.ui
{
	//============================================================================
	public abstract class OTPStoreChoiceDialog : StoreChoiceDialog
	{
		//============================================================================
		protected OTPStoreChoiceDialog() : base()
		{
		}

		//============================================================================
		protected IAPStoreModel store;

		//============================================================================
		protected void Start()
		{
			// The hook runs before the coroutine, so a subclass can assign store there and skip
			// the Finder wait.
			start();
			StartCoroutine(getProducts());
		}

		//============================================================================
		protected virtual void start() { }

		//============================================================================
		protected IEnumerator getProducts()
		{
			// Polls once per frame with no timeout.
			while(!products.Initialized)
				yield return null;

			// Finder is searched only when no store was preset, polling every frame until one is
			// registered.
			if(store == null)
				while(!Finder.TryFind(out store))
					yield return null;

			yield return products.RefreshProducts();

			// Waiting on the catalog after the refresh means productsAcquired runs only once both
			// are ready.
			while(!store.CatalogAvailable)
				yield return null;

			productsAcquired();
		}

		//============================================================================
		protected virtual void productsAcquired()
		{
		}

		//============================================================================
		protected override IEnumerator onClick()
		{
			yield return getProducts().WithSpinner();
			yield return base.onClick();
		}

		//============================================================================
		protected override IEnumerator onPurchaseSuccess(HydraProductData product)
		{			
			var clickShield = Finder.FindOrThrow<SceneTransitionClickShield>();

			// The Purchased state is saved before the refresh starts, so the refreshed list
			// already sees it.
			OTPProductState.Set(product.ArchetypeID, OTPProductState.States.Purchased);
			// Clicks stay blocked until both parallel commands have finished.
			clickShield.SetClickShieldStatus(true, true);
			yield return new ExecuteParallel(getProducts().AsCommand(), base.onPurchaseSuccess(product).AsCommand());
			clickShield.SetClickShieldStatus(false, true);

			if((bool)Prefs.DebugIAP)
				Debug.Log("Product has Promo Code: " + product.HasPromoCode);

			// The promo code is shown only after the click shield has been lifted.
			if(product.HasPromoCode)
			{
				yield return new ShowPromoCode(product.PromoCodeType);
			}
		}
	}
}
