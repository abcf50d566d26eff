/*
 * Provides an abstract store dialog that lists product tiles and, after one is chosen, opens a
 * detail dialog for choosing a price. Once a price is chosen it runs either a real-money purchase
 * or a virtual-currency purchase, and then usually rebuilds the tile list. The flow runs from
 * onSelectionMade to selectPrice, then the detail dialog, then purchaseProduct, then
 * onPurchaseSuccess or onPurchaseFailed, and always ends with onPostPurchase. activePurchase,
 * lastPurchaseSucceeded and itemCount hold the state of the current attempt, and subclasses change
 * the steps through the virtual hooks. StoriesPurchaseDialog in the same file fills the choices
 * with story products shown in a grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using cardinal.commerce;
using cardinal.src.ui;
using cardinal.src.store.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using hydra.commerce;
using solnerex.core.session;
using cardinal.preferences;
using solnerex.core.progression;
using hydra.enums;
using cardinal.src.store.data;
using hydra.products;
using solnerex.core.commands;
using hydra.commerce;
using cardinal.src.data;
using cardinal.src.scenes;
using cardinal.src.ui.commands;
using Vectrosity;
using hydra.commerce;
using hydra.products;
using solnerex.core.data;
using cardinal.src.rewards.data;
using System.Linq;
using solnerex.core.logging;
using cardinal.data;
using solnerex.core.settings.serverSettings.definitions;
using cardinal.src.campaign.commands;
using cardinal.src.login.commands;
using solnerex.iap;
using solnerex.iap.store;
using cardinal.src.localization;

using cardinal.src.ui.commands;
using solnerex.core.ids;
using cardinal.src.rewards.commands;
namespace cardinal.src.store.ui 
{
	public abstract class StoreChoiceDialog : ShowChoiceDialog, IStoreTileButton
	{

		private ProductsProvider _products;
		private Command activePurchase;

		protected int itemCount = 1;

		/// <summary>
		/// Looked up through Finder on first access and cached in _products, so later reads skip
		/// the lookup.
		/// </summary>
		protected ProductsProvider products
		{
			get
			{
				if (_products == null)
				{
					Finder.FindOrThrow (out _products);
				}

				return _products;
			}
		}

    	public abstract IEnumerable<HydraProductData> Products { get; }
   

	    public abstract StoreCategory Category { get; }
	    /// <summary>
	    /// False before any purchase has started; true from the moment purchaseProduct stores a
	    /// command until that command reports Completed.
	    /// </summary>
	    public bool PurchaseInProgress
	    {
		    get { return activePurchase != null && !activePurchase.Completed; }
	    }

    	public virtual UInt64 Version
		{
			// Adds the three versions so that a change to the products or to either tutorial
			// preference changes the result, which lets callers detect changes by comparing
			// versions.
			get { return products.Version + Prefs.ShowPackTutorial.Version + Prefs.ShowPackStoreTutorial.Version; }
    	}

	    public bool DisabledByTutorial
	    {
		    // True while the pack tutorial is still pending but the store pack tutorial is not, so
		    // the tile is disabled between those two steps.
		    get { return Prefs.ShowPackTutorial && !Prefs.ShowPackStoreTutorial; }
	    }

    	protected override IEnumerator onChoicesSet ()
		{
			// With exactly one choice the tile grid is skipped and the flow goes straight to that
			// product's detail dialog.
			if (choices.List.Count == 1)
			{
				yield return this.onSelectionMade(choices.List[0]);
			}
			else
			{
				yield return base.onChoicesSet ();
			}
		}

		protected override IEnumerator onSelectionMade(DataComponent selection)
		{
			// Only StoreItemPrefabDataComponent selections carry a product; any other kind of
			// selection is just logged.
			var selected = selection as StoreItemPrefabDataComponent;
	    	if (selected != null)
	    	{
		    	Debug.Log("Selected item = " + selected.Product.GetOne<NameData>().Name);
		    	yield return selectPrice(selected.Product);
	    	}
			else
			{
				Debug.Log ("No selected item");
			}
		}

		/// <summary>
		/// Reset to false at the start of each selectPrice call and set to true only by
		/// onPurchaseSuccess, so subclasses can read the result of the latest attempt.
		/// </summary>
		protected bool lastPurchaseSucceeded { get; private set; }

		/// <summary>
		/// Subclasses return false to stop the choices from being rebuilt and shown again after the
		/// detail dialog closes.
		/// </summary>
		protected virtual bool reopenChoices { get { return true; } }

		private IEnumerator selectPrice(HydraProductData product)
		{
				lastPurchaseSucceeded = false;
				// Clears any earlier price, so that after the detail dialog a non-null
				// SelectedPrice can only mean a price picked in that dialog.
				product.SelectPrice (-1);

				string detailPrefabName;
				switch (product.ProductType)
				{
					case ProductTypes.Decks:
						detailPrefabName = "SpecialOfferDeckDialog";
						break;
					default:
						detailPrefabName = "StoreItemDetail";
						break;
				}

				yield return new cardinal.src.ui.commands.ShowDialog (CommonDialogs.Find ().GetDialog (detailPrefabName), product.Composition);

				// If the dialog closes with no price chosen, the purchase is skipped and the flow
				// goes on to reopen the choices.
				if (product.SelectedPrice != null)
				{
					yield return purchaseProduct (product);
				}

				if (reopenChoices)
				{
					// The choices are rebuilt after each attempt; with one item or fewer the grid
					// is not shown again, which avoids jumping straight back into the single
					// product.
					setChoices ();
					if (choices.List.Count > 1)
					{
						yield return base.onChoicesSet ();
					}
				}
		}

	protected virtual IEnumerator purchaseProduct(HydraProductData product )
	{
		// Both paths chain onPurchaseSuccess or onPurchaseFailed with onPostPurchase, so the price
		// is reset whatever the outcome; the command is stored so that PurchaseInProgress can
		// follow it.
		if (product.SelectedPrice.IsRmt) {
			activePurchase = new PurchaseWithRealMoneyCurrency (product).ThenMaybe (
				onPurchaseSuccess (product).Then (
					onPostPurchase (product, true)))
                								.OrElse (x =>
                								                            {
					return onPurchaseFailed (x, product).Then (
						onPostPurchase (product, false));
					})
                					.AsCommand ();
		} else {
			activePurchase = nonRmtPurchase (product).AsCommand ();
		}

		yield return activePurchase;

		}

		/// <summary>
		/// Hook that runs before a virtual-currency purchase; the default leaves itemCount
		/// unchanged (it starts at 1), and an override that sets it to zero or less cancels the
		/// purchase.
		/// </summary>
		protected virtual IEnumerator setItemCount(HydraProductData productToBuy)
		{
			yield break;
		}

	private IEnumerator nonRmtPurchase(HydraProductData productToBuy)
	{
			yield return setItemCount(productToBuy);

			// When itemCount is zero or less no transaction is sent, and none of the success,
			// failure or post-purchase hooks run.
			if (itemCount > 0)
			{
				yield return nonRmtPurchase (productToBuy, itemCount);
			}


	}

		private IEnumerator nonRmtPurchase(HydraProductData product, int itemCount)
		{
			// Builds a request for itemCount units of the product's archetype; the cast assumes
			// that a price which is not real-money is a VirtualPriceData.
			var purchase = new solnerex.core.commerce.singles.PriceInfo()
		    	{
			    	ArchetypeID = product.ArchetypeID,
			    	Quantity = Convert.ToUInt32(itemCount),
			    	Cost = ((VirtualPriceData)product.SelectedPrice).Price
		    	};

		    // Shows a spinner while the transaction runs and gets the currency name from
		    // HACKY_CurrencyLookup, then runs the same success or failure chain as the real-money
		    // path.
		    yield return new solnerex.core.commerce.commands.PurchaseArchetypesTransaction (purchase, HACKY_CurrencyLookup.GetCurrencyName (product.SelectedPrice.Currency)).WithSpinner ().ThenMaybe (
		        onPurchaseSuccess (product).Then (
			        onPostPurchase (product, true)))
		        .OrElse (x => onPurchaseFailed (x, product).Then (
			        onPostPurchase (product, false))).Execute ();


		}

		protected virtual IEnumerator onPurchaseSuccess(HydraProductData product)
		{
			lastPurchaseSucceeded = true;

			Prefs.HasMadeAnyPurchase.Set (true);

			bool showStinger;
			// The completion stinger is always shown for virtual-currency purchases; for
			// real-money purchases it is shown only when the IAP store name is "steam".
			if ( product.SelectedPrice.IsRmt )
			{
				var IAPStore = Finder.FindOrThrow<IAPStoreModel> ();
				switch ( IAPStore.StoreName )
				{
					case "steam":
						showStinger = true;
						break;

					default:
						showStinger = false;
						break;
				}
			}
			else{

				showStinger = true;
			}

			if ( showStinger ){

				yield return new ShowModalStinger ("store.3D.PurchaseComplete");
			}
		}

		protected virtual IEnumerator onPurchaseFailed(ErrorInfo error, HydraProductData product)
		{
			// The error dialog appears only for products with no real-money price; for products
			// that have one, this handler shows nothing.
			if (!product.HasRmtPrice)
			{
				yield return
					new ShowError("commerce.error.title", "commerce.error.purchase.unspecific", error);
			}
		}

		protected virtual IEnumerator onPostPurchase (HydraProductData product,bool success)
		{
		    // reset prices so if the user cancels the menu it'll go back to the tiles
			product.SelectPrice (-1);
			yield break;
		}
	}
    }

namespace cardinal.store.ui {
/// <summary>
/// Story-category store dialog that shows every product as a "BasicProductDefault" tile in the
/// "StorePurchaseDialogGrid" layout; start must run before setChoices, because setChoices uses the
/// prefab loaded there.
/// </summary>
public abstract class StoriesPurchaseDialog : cardinal.src.store.ui.OTPStoreChoiceDialog
	{
		private src.data.SelectableListItem prefab;

		protected StoriesPurchaseDialog ()
		{
		}

		public override cardinal.src.store.ui.StoreCategory Category
		{
			get { return cardinal.src.store.ui.StoreCategory.Stories; }
		}

		protected override void start ()
		{
			base.start ();
			prefab = DialogSubItemLoader.Find ().LoadPrefab ("BasicProductDefault");
			specifiedChoiceDialog = "StorePurchaseDialogGrid";
		}

		protected override void setChoices ()
		{
			// Wraps each product in a StoreItemPrefabDataComponent sharing the one prefab, which
			// is the type that onSelectionMade casts back to when reading the chosen product.
			choices = new cardinal.store.data.ProductSelectData (Products.Select (x => new StoreItemPrefabDataComponent (prefab, x)).Cast<cardinal.src.data.PrefabDataComponent<cardinal.src.data.SelectableListItem>>(), true);
		}
	}
}
