/*
 * Store tile for packs or tickets that turns its category's products into the item list of its
 * purchase dialog. Start sets the dialog name and finds the prefab loader. setChoices wraps each
 * product from Products in a list item built from itemPrefab. setItemCount decides how many items
 * to buy before a purchase. IsTutorial and DoinkerData are set from outside: they narrow packs to
 * set 1, attach the doinker data to items without a real-money price, and keep the dialog from
 * reopening.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.data;
using cardinal.preferences;
using cardinal.src;
using cardinal.src.data;
using cardinal.src.packsStore;
using cardinal.src.store.data;
using cardinal.src.store.ui;
using cardinal.store.data;
using solnerex.core;
using solnerex.core.commerce;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof (Button))]
public class StoreTileButton : StoreChoiceDialog, IStoreTileButton
{
	[SerializeField]
	private StoreCategory storeCategory;
	[SerializeField]
	private bool reopenAfterPurchase = true;
	[SerializeField]
	private string itemPrefab = "BasicProductDefault";
	[SerializeField]
	private string dialogName = "StorePurchaseDialog";

	public override StoreCategory Category
	{
		get { return storeCategory; }
	}

	public bool IsTutorial;
	public cardinal.src.data.DoinkerDataComponent DoinkerData;

	private cardinal.src.ui.DialogSubItemLoader subItemLoader;
	
	private void Start()
	{
		specifiedChoiceDialog = dialogName;
		subItemLoader = cardinal.src.ui.DialogSubItemLoader.Find();
	}

	/// <summary>
	/// Promos, stories and any other category log an error and return null, so the tile must be set
	/// to Packs or Tickets before setChoices reads this.
	/// </summary>
	public override IEnumerable<HydraProductData> Products
	{
		get
		{
			switch (storeCategory)
			{
				case StoreCategory.Packs:
					return IsTutorial ? products.GetPackProductsBySet(1) : products.PackProducts;
				case StoreCategory.Tickets:
					return products.TicketProducts;
				case StoreCategory.Promos:
					Debug.LogError("Use PromoButton instead of StoreTileButton for promos!", this);
					return null;
				case StoreCategory.Stories:
					Debug.LogError("Use StoriesTileButton instead of StoreTileButton for stories!", this);
					return null;
				default:
					Debug.LogError("Unexpected store category " + storeCategory + "!", this);
					return null;
			}
		}
	}

	protected override void setChoices()
	{
		var tempProds = Products;
		if (IsTutorial)
		{
			choices = new ProductSelectData(getTutorialChoices(tempProds).Cast<PrefabDataComponent<SelectableListItem>>(), true);
		}
		else
		{
			var selectData = new ProductSelectData(
					tempProds.Select(x => new StoreItemPrefabDataComponent(subItemLoader.LoadPrefab(itemPrefab), x))
							.Cast<PrefabDataComponent<SelectableListItem>>(),
					true);
		
			// Packs open on the set last viewed in the store; a stored value below zero falls back
			// to set 1.
			if (this.Category == StoreCategory.Packs)
			{
				IntPrefDefinition pack = Prefs.LastViewedPackSetInStore;
				selectData.SelectedSetIndex = pack < 0 ? 1 : pack;
			}
			choices = selectData;
		}
	}

	private IEnumerable<StoreItemPrefabDataComponent> getTutorialChoices(IEnumerable<HydraProductData> choices)
	{
		// Only products without a real-money price get the doinker data; the others get null.
		return choices.Select(x => new StoreItemPrefabDataComponent(subItemLoader.LoadPrefab(itemPrefab), x, !x.HasRmtPrice ? DoinkerData : null));
	}

	protected override IEnumerator setItemCount(HydraProductData productToBuy)
	{
		itemCount = 1;

		// The multipack prompt appears only when gold covers at least two packs. With a price of
		// 100, a balance of 200 shows it and 150 keeps the count at 1. The prompt's steps are
		// yielded through, so this coroutine waits for the player's choice.
		if (storeCategory == StoreCategory.Packs)
		{
			int itemPrice = productToBuy.GetVirtualPrice(hydra.enums.CurrencyNames.Gold).Price;
			WalletProvider wallet = Finder.FindOrThrow<WalletProvider>();
				
			bool multipackDialog = wallet.Get(hydra.enums.CurrencyNames.Gold).GetValue() >= itemPrice*2;
			
			if (multipackDialog)
			{
				var multiPack = new ShowMultipackPurchaseDialog(productToBuy);
				foreach (object step in multiPack) yield return step;
				itemCount = multiPack.QuantityToPurchase;	
			}
		}
	}

	protected override bool reopenChoices
	{
		// Never reopens during the tutorial; otherwise it reopens when configured to, and always
		// after a failed purchase.
		get { return !IsTutorial && (reopenAfterPurchase || !lastPurchaseSucceeded); }
	}
}
