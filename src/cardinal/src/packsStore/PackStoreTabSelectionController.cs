/*
 * Drives the pack or ticket store tabs. A tab click records the tab, swaps the animator bool for
 * that bundle, resolves the product whose ItemCount equals the tab's count and refreshes the
 * purchase button. PurchaseSelected runs one purchase at a time: a gold transaction for a single
 * pack on the Packs store, a real-money purchase otherwise. Start must run first, because it looks
 * up the wallet, product and IAP store providers that the other methods read.
 */
namespace cardinal.src.packsStore
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using cardinal.data;
	using cardinal.store;
	using cardinal.src.store;
	using cardinal.src.store.commands;
	using cardinal.src.store.data;
	using cardinal.src.store.messages;
	using cardinal.src.ui.commands;
	using solnerex.core;
	using solnerex.core.archetypes;
	using solnerex.core.commerce;
	using solnerex.core.commerce.commands;
	using solnerex.core.commands;
	using solnerex.core.data;
	using solnerex.core.data.@async;
	using solnerex.core.data.composition;
	using solnerex.core.network.hydra;
	using solnerex.iap.store;
	using hydra.attributes;
	using UnityEngine;
	using UnityEngine.UI;

	public class PackStoreTabSelectionController : MonoBehaviour
	{
		private IAPStoreModel iapStore = null;
		private PackStoreButtonTab selectedTab = null;

		[SerializeField]
		private Button purchaseButton = null;
		[SerializeField]
		private Animator animator = null;
		[SerializeField]
		private PackStoreButtonTab autoSelectedButton = null;

		private bool purchaseButtonBusy = false;
		private string goldPurchaseSuccessfulFlag = "GoldPurchaseSuccess";

		private WalletProvider wallet = null;
		private ProductsProvider products = null;

		private HydraProductData selectedIAPProduct = null;

		[SerializeField]
		private TabDataType dataType = TabDataType.Packs;
		private enum TabDataType { Packs, Tickets };

		private void Start()
		{
			// Wallet loading is only started here; updatePurchaseButtonInteractibility waits on
			// wallet.Initialized before reading the gold balance.
			this.wallet = Finder.FindOrThrow<WalletProvider>();
			CommandUtil.Execute(new LoadAsyncData(this.wallet));
			Finder.FindOrThrow(out this.products);
			this.iapStore = Finder.FindOrThrow<IAPStoreModel>();

			this.purchaseButton.interactable = false;

			// Auto-selection takes the same path as a click, so the animator and the button state
			// are set before any input.
			if (this.autoSelectedButton != null)
			{
				this.PriceButtonClicked(this.autoSelectedButton);
			}
		}

		public HydraProductData GetSelectedProduct()
		{
			// The PackCount value is cast to int and matched against ItemCount, so a product is
			// found only when the enum value equals its bundle size.
			return (this.selectedTab != null) ? this.getProduct((int)this.selectedTab.NumPacks) : null;
		}
		
		public void PriceButtonClicked(PackStoreButtonTab button)
		{
			this.selectedTab = button;
			this.selectedTab.GetComponent<Button>().Select();

			// Switching the previous bool off first keeps only one bundle animation state on at a
			// time.
			if (!String.IsNullOrEmpty(this.packCountTrigger))
			{
				this.animator.SetBool(this.packCountTrigger, false);
			}
			
			// One maps to a single pack or to two tickets depending on dataType. On the default
			// branch packCountTrigger keeps its previous value, so that earlier bool is set back
			// on below.
			switch (button.NumPacks)
			{
				case PackStoreButtonTab.PackCount.One:
					this.packCountTrigger = this.dataType == TabDataType.Packs ? "SinglePack" : "2Tickets";
				break;
				case PackStoreButtonTab.PackCount.Two:
					this.packCountTrigger = "2Packs";
				break;
				case PackStoreButtonTab.PackCount.Six:
					this.packCountTrigger = "6Tickets";
				break;
				case PackStoreButtonTab.PackCount.Seven:
					this.packCountTrigger = "7Packs";
				break;
				case PackStoreButtonTab.PackCount.Fifteen:
					this.packCountTrigger = "15Packs";
				break;
				case PackStoreButtonTab.PackCount.Forty:
					this.packCountTrigger = "40Packs";
				break;
				case PackStoreButtonTab.PackCount.Sixty:
					this.packCountTrigger = "60Packs";
				break;
				default:
					UnityEngine.Debug.LogWarning("Selected a pack stack without a count: " + button.NumPacks);
				break;
			}

			if (!String.IsNullOrEmpty(this.packCountTrigger))
			{
				this.animator.SetBool(this.packCountTrigger, true);
			}
			// getProduct uses FirstOrDefault, so a count with no matching product returns null.
			this.selectedIAPProduct = getProduct((int)button.NumPacks);
			// Each click starts a new refresh coroutine without stopping earlier ones, so
			// whichever finishes last decides the button state.
			StartCoroutine(updatePurchaseButtonInteractibility());
		}

		private string packCountTrigger = "";

		private IEnumerator updatePurchaseButtonInteractibility()
		{
			this.purchaseButton.interactable = false;

			// Only the single pack needs the wallet. The button is enabled when the gold balance
			// is at least the gold price of the first purchasable gold-priced pack, for example
			// 450 gold against a price of 400. Other tabs wait one frame and then copy the tab
			// button's interactable state.
			if (this.packCountTrigger.Equals("SinglePack"))
			{
				while (!this.wallet.Initialized)
				{
				    yield return null;
				}
				this.purchaseButton.interactable =
					this.wallet.Wallet.GetOne<GoldData>().Value >=
					this.getSinglePackPurchasableWithGoldID().GetOne<HydraProductData>().Price[HydraAttributes.GoldCurrency.Key]
					&& !this.purchaseButtonBusy;
			}
			else
			{
				yield return null;
				this.purchaseButton.interactable = this.selectedTab.TabButton.interactable && !this.purchaseButtonBusy;
			}
		}

		public void PurchaseSelected()
		{
			// The busy flag stops a second purchase coroutine from starting while one is still
			// running.
			if(!this.purchaseButtonBusy)
				StartCoroutine(this.purchase());
		}

		private ArchetypeComponent singlePackPurchaseableWithGoldID = null;

		private IEnumerator purchase()
		{
			this.purchaseButtonBusy = true;
			this.purchaseButton.interactable = false;

			HydraProductData productToBuy = this.getProduct((int)this.selectedTab.NumPacks);

			CommonDialogs dialogs = CommonDialogs.Find();

			//Handling Single Pack purchase with Gold
			if (this.dataType == TabDataType.Packs && this.selectedTab.NumPacks == PackStoreButtonTab.PackCount.One)
			{
		        yield return this.initiatePurchaseWithGold(productToBuy);
		    }
		    else
			{
		    	yield return this.performIAPPurchase(productToBuy);
		    }
		    // The flag is cleared only after the purchase coroutine returns, and the refresh then
		    // recomputes the button from current balances.
		    this.purchaseButtonBusy = false;
		    yield return this.updatePurchaseButtonInteractibility();
		}

		/// <summary>
		/// Picks from the pack list or the ticket list according to dataType and returns null when no
		/// product has this item count.
		/// </summary>
		private HydraProductData getProduct(int bundleCount)
		{
			HydraProductData data = null;
			if (this.dataType == TabDataType.Packs)
			{
				data = this.products.PackProducts.FirstOrDefault(x => x.ItemCount == bundleCount);
			}
			else if (this.dataType == TabDataType.Tickets)
			{
				data = this.products.TicketProducts.FirstOrDefault( x => x.ItemCount == bundleCount);
			}

			return data;
		}

		private static bool isPack(HydraProductData data)
		{
			return data.StoreCategory == StoreCategory.Packs;
		}

		private static bool isPurchasable(HydraProductData data)
		{
			return data.Purchaseable;
		}

		private ArchetypeComponent getSinglePackPurchasableWithGoldID()
		{
			// The lookup repeats on every call until a match is found, and the archetype is then
			// cached. It searches all products rather than the tab's list and takes the first
			// purchasable pack that has a gold price.
			if(this.singlePackPurchaseableWithGoldID == null)
			{
				IEnumerable<HydraProductData> catalog =
					Finder
					.FindOrThrow<ProductsProvider>()
					.AllProducts
					.Where(isPurchasable)
					.Where(isPack);
				foreach(HydraProductData product in catalog)
				{
					if(product.Price.ContainsKey(HydraAttributes.GoldCurrency.Key))
					{
						this.singlePackPurchaseableWithGoldID = product.GetOne<ArchetypeComponent>();
						break;
					}
				}
			}
			return this.singlePackPurchaseableWithGoldID;
		}

		private IEnumerator initiatePurchaseWithGold(HydraProductData productToBuy)
		{
			if (productToBuy == null || productToBuy.ItemCount != 1)
			{
				yield break;
			}

			// For an ItemCount of 1 the second argument is 1 × 500 = 500, which stays inside the
			// 0–1400 clamp, then times 0.9 and floored gives 450; the third argument is the
			// product's gold price.
			ShowMultipackPurchaseDialog msg = new ShowMultipackPurchaseDialog(productToBuy.ItemCount,
				Mathf.FloorToInt(Mathf.Clamp(productToBuy.ItemCount * 500, 0, 1400) * .9f),
				productToBuy.Price[HydraAttributes.GoldCurrency.Key]);
			yield return msg.Send();

			if (msg.Confirmed)
			{
				// This reads the cached field instead of calling
				// getSinglePackPurchasableWithGoldID. The field is set only if the SinglePack
				// refresh ran earlier; otherwise a confirmed dialog ends without a transaction.
				if(singlePackPurchaseableWithGoldID != null)
				{
					// Repeat yields the archetype ID once per item, which is one entry for the
					// single pack allowed above.
					IEnumerable<ArchetypeID> componentArchetypesToPurchase = Enumerable.Repeat(this.singlePackPurchaseableWithGoldID.ArchetypeID, (int) productToBuy.ItemCount);
					PurchaseArchetypesTransaction purchasePackWithGold = new PurchaseArchetypesTransaction(HydraAttributes.GoldCurrency.Key, componentArchetypesToPurchase);
					yield return purchasePackWithGold.Execute();
				}
				else
				{
					yield break;
				}
			}
		}

		private IEnumerator purchasePacksWithGold(int numPacks)
		{
			yield break;
		}

		private IEnumerator performIAPPurchase(HydraProductData archComponent)
		{
			PurchaseWithRealMoneyCurrency purchaseCmd = new PurchaseWithRealMoneyCurrency(archComponent);
			// Purchase fires before the command and ClickContinue after it, whether or not it
			// succeeded; only success sets the GoldPurchaseSuccess bool.
			this.animator.SetTrigger("Purchase");

			yield return CommandUtil.Execute(purchaseCmd);

			if (purchaseCmd.Status().Succeeded)
			{
				this.animator.SetBool(this.goldPurchaseSuccessfulFlag, true);
			}

			this.animator.SetTrigger("ClickContinue");
		}

		public string GetCost(PackStoreButtonTab.PackCount packs, bool isRMTCost = false, bool RMTAvailable = false)
		{
			string amount = string.Empty;
			// An empty string is returned when no product has this count.
			HydraProductData product = this.getProduct((int)packs);

			if (product != null)
			{
                if(isRMTCost)
				{
					amount = getRMTCost(RMTAvailable, product);
				}
				else
				{
					amount = getGoldCost(product);
				}
			}
            
			return amount;
		}

		private static string getGoldCost(HydraProductData product)
		{
			string amount = string.Empty;
			int pValue;
			// A product without a gold price gives an empty string instead of throwing.
			if (product.Price.TryGetValue(HydraAttributes.GoldCurrency.Key, out pValue))
			{
				amount = pValue.ToString();
			}
			return amount;
		}

		private string getRMTCost(bool RMTAvailable, HydraProductData product)
		{
			string amount = string.Empty;
			// The catalog price string is returned only when RMTAvailable is set, the product has
			// a store ID and that catalog entry is purchasable; every other case gives an empty
			// string.
			if(RMTAvailable)
			{
				string productID = "";
				if(product.TryGetProductID(out productID))
				{
					var unpurchasedData = this.iapStore.Catalog[productID];
					if (unpurchasedData.Purchaseable)
					{
						amount = unpurchasedData.PriceString;

					}		
				}                    
			}
			return amount;
		}
	}
}
