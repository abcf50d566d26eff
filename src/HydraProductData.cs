/*
 * Holds the store-facing data of one purchasable product, read from designer attributes when it is
 * constructed. Flags and counts are fixed at that point, while display texts stay as attributes
 * and are read again on each access. Prices start as virtual-currency entries parsed from the
 * Price attribute, and ConfigureRmtPrice can later add one real-money entry once a product ID
 * exists for the current store. That store is found lazily and cached in a static field shared by
 * all instances, and its name picks the IAPProductIDs entry used by TryGetProductID, Description,
 * CreateIAPProduct and ToString. SelectPrice and SelectedPrice track one chosen entry by its index
 * in Prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cardinal.src.commerce;
using cardinal.commerce;
using hydra.enums;
using hydra.attributes;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using cardinal.store;
using solnerex.iap.store;

public class HydraProductData : DataComponent {
	public readonly int MaxPurchases;				// 'Max Purchases' attribute in designer
	public readonly ProductTypes ProductType;		// 'Product Type' attribute in designer
	public readonly StoreCategory StoreCategory;	// StoreCategory in code, as determined by Harness:  storeCategory = storeCategoryMappings.GetValue(productType);
	public readonly bool Free;						// 'Free' attribute in designer, defaults to false if not entered
	public readonly bool Purchaseable;				// 'Purchaseable' attribute in designer, defaults to false if not entered
	// This takes the 'Description' attribute from the designer, unless it is empty (''), in which case either:
	// 1) Source description from IAPOfferID attribute, ie: store.Catalog[IAPofferID].Description
	// or 2)  Default description if other descriptions do not exist (formerly: DEFAULT_DESCRIPTION = "Buy Now!")
	readonly IAttribute<LocalizableText> description;
	readonly IAttribute<LocalizableText> subtitle;		// 'Subtitle' attribute in designer
	readonly IAttribute<LocalizableText> header;		// 'Header' attribute in designer, defaults to empty
	readonly IAttribute<LocalizableText> gridTitle;
	readonly IAttribute<LocalizableText> gridText;
	readonly IAttribute<LocalizableText> rotatorTitle;
	readonly IAttribute<LocalizableText> rotatorText;
	/// <summary>
	/// Maps a store name to this product's ID in that store; it is built once by parseIAPProductIDs
	/// and not reassigned afterwards.
	/// </summary>
	public readonly ReadOnlyDictionary<string, string> IAPProductIDs;
	public readonly int ItemCount;					// 'Item Count' attribute in designer, defaults to 0 if not entered
	public readonly string[] StoryNames;			// 'StoryNames' attribute in designer, defaults to empty string if not entered
	readonly IAttribute<string> promoCodeType;
	
	/// <summary>
	/// Shared by every instance; it stays null until Finder succeeds.
	/// </summary>
	static IAPStoreModel _store;
	public readonly List<PriceData> Prices;
	/// <summary>
	/// -1 means no price is selected; any other value is an index into Prices.
	/// </summary>
	int selectedPriceIndex = -1;
	/// <summary>
	/// Looks the store up on first use and caches it; if the lookup fails the field stays null, so
	/// the next access tries again and callers must handle a null store.
	/// </summary>
	static IAPStoreModel store
	{
		get {
			if (_store == null)
			{
				Finder.TryFind(out _store);
			}
			return _store;
		}
	}
	
	public HydraProductData(IAttribute<ProductTypes?> productType, string digitalRiverProductID, int itemCount, MutableAttributes attributes)
	{
		// Reading .Value of the nullable product type throws when it is unset, so a product type
		// is required.
		ProductType = productType.Value.Value;
		Free = attributes.GetAttribute<bool?>(HydraAttributes.Free).Value ?? false;
		subtitle = attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraSubtitle);
		header = attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraHeader);
		Purchaseable = attributes.GetAttribute<bool?>(HydraAttributes.Purchaseable).Value ?? false;
		StoreCategory = StoreUtils.GetStoreCategory(ProductType);
		// Must be set before anything calls TryGetProductID, which reads this dictionary.
		IAPProductIDs = parseIAPProductIDs(attributes, digitalRiverProductID);
		Prices = parsePrice(attributes.GetAttribute<IAttribute<int?>[]>(HydraAttributes.Price));
		MaxPurchases = attributes.GetAttribute<int?>(HydraAttributes.MaximumNumberOfPurchases).Value ?? 0;
		ItemCount = itemCount;
		description = attributes.GetAttribute<LocalizableText>(HydraAttributes.Description);
		// A missing StoryNames attribute gives an empty array, so StoryNames is never null.
		StoryNames = attributes.GetAttribute<string[]>(HydraAttributes.StoryNames).Value ?? new string[0];
		promoCodeType = attributes.GetAttribute<string>(HydraAttributes.PromoCodeType);
		
		gridTitle = attributes.GetAttribute<LocalizableText>(HydraAttributes.StoreOfferGridTitle);
		gridText = attributes.GetAttribute<LocalizableText>(HydraAttributes.StoreOfferGridText);
		rotatorTitle = attributes.GetAttribute<LocalizableText>(HydraAttributes.StoreOfferScrollTitle);
		rotatorText = attributes.GetAttribute<LocalizableText>(HydraAttributes.StoreOfferScrollText);
	}

	public string GridTitle { get { return (string)gridTitle.Value; } }			// convert string from IAttribute to string
	public string GridText { get { return (string)gridText.Value; } }
	public string RotatorTitle { get { return (string)rotatorTitle.Value; } }
	public string RotatorText { get { return (string)rotatorText.Value; } }
	
	/// <summary>
	/// Adds a real-money price only when the current store has an ID for this product and no
	/// real-money entry exists yet, so repeated calls add at most one. The insert and re-sort can
	/// move entries, so an index passed earlier to SelectPrice may then refer to a different price.
	/// </summary>
	public void ConfigureRmtPrice()
	{
		string productID = null;
		
		if (TryGetProductID(out productID))
		{
			if (!Prices.Any(x => x.IsRmt))
			{
				Prices.Add(new RMTPriceData(productID));
				Prices.Sort();
			}
		}
	}
	
	/// <summary>
	/// Returns null while nothing is selected.
	/// </summary>
	public PriceData SelectedPrice {
		get
		{
			if (selectedPriceIndex != -1)
				return Prices[selectedPriceIndex];
			return null;
		}
	}
	
	/// <summary>
	/// Any index outside 0 to Count-1 clears the selection instead of snapping to the edge. With
	/// three prices, index 5 clamps to 2, which differs from 5, so the index becomes -1; index 1 is
	/// kept as 1.
	/// </summary>
	public void SelectPrice(int index) {  // Select the nth PriceData in the Prices list based on index of Hydra Product
		selectedPriceIndex = Mathf.Clamp(index, -1, Prices.Count - 1);
		if (index != selectedPriceIndex)
			selectedPriceIndex = -1;
	}
	
	/// <summary>
	/// Returns null when no price has that currency or when the matching entry is not a
	/// VirtualPriceData.
	/// </summary>
	public VirtualPriceData GetVirtualPrice(int currencyName) {  // gets virtual currency price
		return Prices.FirstOrDefault(x => x.Currency == currencyName) as VirtualPriceData;
	}
	
	public RMTPriceData GetRMTPrice()
	{
		return Prices.FirstOrDefault(x => x.IsRmt) as RMTPriceData;
	}

	/// <summary>
	/// Reads the attribute on each access, so later attribute changes show up here and in
	/// HasPromoCode.
	/// </summary>
	public string PromoCodeType { get { return promoCodeType.Value; } }	// convert string from IAttribute to string

	public bool HasPromoCode { get { return !String.IsNullOrEmpty(PromoCodeType); } }

	public bool HasRmtPrice { get { return Prices.Any(x => x.IsRmt); } }
	
	public bool HasNonRmtPrice { get { return Prices.Any(x => !x.IsRmt); } }
	
	/// <summary>
	/// False when Prices is empty.
	/// </summary>
	public bool CanAfford { get { return Prices.Any(x => x.CanAfford); } }
	
	/// <summary>
	/// Fails when the store is not found or has no entry under its store name; productID is null in
	/// that case.
	/// </summary>
	public bool TryGetProductID(out string productID)
	{
		productID = null;
		bool valid = false;
		
		if (store != null && IAPProductIDs.ContainsKey(store.StoreName))
		{
			productID = IAPProductIDs[store.StoreName];
			valid = true;
		}
		
		return valid;
	}
	
	/// <summary>
	/// Keeps only entries whose value is set, above zero and below 1000000, each named after its
	/// inner attribute. For example, values 50, 0, unset and 2000000 give one entry of 50. A
	/// missing array gives an empty list, and the result is sorted by PriceData's own ordering.
	/// </summary>
	List<PriceData> parsePrice(IAttribute<IAttribute<int?>[]> price)
	{
		var pricesList = new List<PriceData>();
		
		if (price.Value != null)
		{
			foreach (var p in price.Value)
			{
				if (p.Value != null && p.Value.Value > 0)
				{
					if (p.Value.Value < 1000000) // avoid parse errors
					{
						pricesList.Add(new VirtualPriceData(p.Name, p.Value.Value));
					}
				}
			}
		}
		
		pricesList.Sort();
		return pricesList;
	}
	
	/// <summary>
	/// Each platform ID is added only when it is present, and text IDs only when they are also
	/// non-empty; a Steam number such as 42 is stored as the text "42".
	/// </summary>
	static ReadOnlyDictionary<string, string> parseIAPProductIDs(MutableAttributes attributes, string digitalRiverProductID)
	{
		var productIds = new Dictionary<string, string>();
		var appleIapId = attributes.GetAttribute<string>(HydraAttributes.IAPOfferID);
		var googleIapId = attributes.GetAttribute<string>(HydraAttributes.IABOfferID);
		var macIapId = attributes.GetAttribute<string>(HydraAttributes.MacOfferID);
		var steamIapId = attributes.GetAttribute<int?>(HydraAttributes.SteamItemID);
		
		if (appleIapId.Value != null && !CollectionUtil.IsEmpty(appleIapId.Value))
			productIds.Add(Constants.StoreNames.Apple, appleIapId.Value);
		if (googleIapId.Value != null && !CollectionUtil.IsEmpty(googleIapId.Value))
			productIds.Add(Constants.StoreNames.GooglePlay, googleIapId.Value);
		if (macIapId.Value != null && !CollectionUtil.IsEmpty(macIapId.Value))
			productIds.Add(Constants.StoreNames.MacStore, macIapId.Value);
		if (steamIapId.Value != null)
			productIds.Add(Constants.StoreNames.SteamStore, Convert.ToString(steamIapId.Value));

		// The Digital River ID is kept only alongside at least one platform ID; with none, it is
		// dropped and the dictionary stays empty.
		if (productIds.Count > 0 && digitalRiverProductID != null)
		{
			productIds.Add(Constants.StoreNames.DigitalRiver, digitalRiverProductID);
		}
		
		return new ReadOnlyDictionary<string, string>(productIds);
	}
	
	/// <summary>
	/// Starts with the NameData component's name and adds one line per store, made of the key, "
	/// ID: " and the value.
	/// </summary>
	public string DebugProductIDs()
	{
		var sb = GetOne<NameData>().Name;
		foreach (var id in IAPProductIDs)
			sb += Environment.NewLine + id.Key + " ID: " + id.Value;
		
		return sb;
	}
	
	public ArchetypeID ArchetypeID
	{
		get { return GetOne<ArchetypeComponent>().ArchetypeID; }
	}
	
	/// <summary>
	/// An unset subtitle yields an empty string instead of null; Header does the same.
	/// </summary>
	public LocalizedString Subtitle
	{
		get
		{
			var subtitleText = subtitle.Value;
			return subtitleText == null ? string.Empty : (string)subtitleText;
		}
	}
	
	public LocalizedString Header
	{
		get
		{
			var headerText = header.Value;
			return headerText == null ? string.Empty : (string)headerText;
		}
	}

	/// <summary>
	/// Resolves the text in order: the localized Description attribute when its ID is non-empty,
	/// else the catalog description of this store's product, else an empty string.
	/// </summary>
	public string Description
	{
		get
		{
			string localizedString = string.Empty;
			string productID = null;
			
			string description_ = description.Value != null && !string.IsNullOrEmpty(description.Value.ID) ? description.Value.ID : string.Empty;
			
			// figure out where the description text is coming from
			if (!string.IsNullOrEmpty(description_))
			{
				localizedString = L.LT(description_);
			} else if (TryGetProductID(out productID)) {
				localizedString = store.Catalog[productID].Description;
			}
			
			return localizedString;
		}
	}
	
	/// <summary>
	/// Needs the store to be found and to have an ID under its name; the direct lookup throws
	/// otherwise, so check TryGetProductID first.
	/// </summary>
	public IAPProduct CreateIAPProduct()
	{
		var product = new IAPProduct(IAPProductIDs[store.StoreName]);
		product.ArchetypeID = ArchetypeID;
		product.ProductType = IAPProductTypes.NonConsumable;
		return product;
	}
	
	/// <summary>
	/// Gives "NONE" for an empty list; otherwise each price goes on its own tab-indented line.
	/// </summary>
	private string priceString
	{
		get
		{
			if (Prices.Count == 0)
				return "NONE";
			
			var sb = string.Empty;
			
			foreach (var price in Prices)
				sb += Environment.NewLine + "\t\t" + price.ToString();
			
			return sb;
		}
	}
	
	/// <summary>
	/// Adds the archetype line only when that component exists, and product ID lines only when a
	/// real-money price exists. Purchaseable appears only when false, and each story name is
	/// followed by " |".
	/// </summary>
	public override string ToString()
	{
		string s = base.ToString();
		
		ArchetypeComponent archetypeComponent;
		if (TryGetOne(out archetypeComponent))
			s += Environment.NewLine + "\tArchetypeID=" + archetypeComponent.ArchetypeID;
		
		if (HasRmtPrice)
		{
			var productId = string.Empty;
			if (TryGetProductID(out productId))
				s += Environment.NewLine + "\tID=" + productId + Environment.NewLine + "\tLabel=" + store.Catalog[productId].Label;
			else
				s += Environment.NewLine + "\t*No product id!*";
		}

		s += Environment.NewLine + "\tPrice=" + priceString;
		s += Environment.NewLine + "\tDescription=" + description.Value;
		s += Environment.NewLine + "\tCanAfford=" + CanAfford;
		if (!Purchaseable)
			s += Environment.NewLine + "\tPurchaseable=" + Purchaseable;
		s += Environment.NewLine + "\tSubtitle=" + (string)Subtitle;
		
		if (StoryNames.Length > 0)
		{
			s += Environment.NewLine + "\tStoryNames=";
			foreach (var name in StoryNames)
			{
				s += " " + name + " |";
			}
		}
		
		if (HasPromoCode)
		{
			s += Environment.NewLine + "\tPromoCodeType=" + PromoCodeType;
		}
		
		return s;
	}
}
