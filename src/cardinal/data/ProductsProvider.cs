/*
 * Keeps the game's product catalogue and offers filtered, sorted views of it for the store, story
 * and special-offer screens. Start finds its dependencies and subscribes to session messages.
 * Connecting triggers a request and disconnecting interrupts it. AvailableProducts fills the set
 * of products this player may buy, and ProductsPurchased removes single-purchase products from
 * that set. requestIfNeeded starts a fetch only while Initialized is false, and Version follows
 * the product list, so observers see changes through it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.data.providers;
using solnerex.core.account;
using static TextLocalization;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.session;
using solnerex.core.commands;
using solnerex.core.localization;

using solnerex.core.errorInfo;

using solnerex.core.data.async;
using cardinal.src.commerce;
using cardinal.src.errorHandling;
using cardinal.adventure;
using hydra.enums;
using solnerex.core.collection;
using cardinal.src.store.data;
using cardinal.src.data;
using cardinal.store;
using cardinal.preferences;
using solnerex.iap.store;
using hydra.deckeditor;

namespace cardinal.data {

	public partial class ProductsProvider : MonoBehaviour, IVersionedModel, IAsyncData, IIAPProductProvider {
		public ProductsProvider()
			: base() {
		}

		/// <summary>
		/// All the public product views read from this list, and its Version is the provider's
		/// Version.
		/// </summary>
		private readonly VersionedList<HydraProductData> products = new VersionedList<HydraProductData>();
		private Archetypes archetypes;
		private Collection collection;
		private AccountProvider accountProvider;
		private SessionProvider session;
		private InterruptableCommand requestCommand;
		/// <summary>
		/// Stays true until the first AvailableProducts message arrives, which keeps Initialized
		/// false until then.
		/// </summary>
		private bool awaitingAvailableProducts = true;
		/// <summary>
		/// Empty before that message, so ProductIsAvailableToPlayer returns false for every product
		/// until it arrives.
		/// </summary>
		private readonly HashSet<ArchetypeID> availableProducts = new HashSet<ArchetypeID>();
		private bool started;
		private IHandleErrorInfo errorHandler;
		private CountryCodeProvider countryProvider;
		private Locale? cachedLocale;
		private string cachedCountryCode;
		private IAPStoreModel store;
		private const string QUEST_NAME = "product.QuestModeNonRMT.name";
		private const string CONQUEST_NAME = "product.ConquestModeNonRMT.name";
		private const string CHAOS_NAME = "product.ChaosModeNonRMT.name";

		/// <summary>
		/// Calls are removed unless INTERNAL is defined, and even then they print only when
		/// Prefs.DebugIAP is set, with each item on its own line.
		/// </summary>
		[System.Diagnostics.Conditional("INTERNAL")]
		private void log ( string s, System.Collections.IEnumerable items = null)
		{
			if( Prefs.DebugIAP )
			{
				string str = s;
				if(items != null)
				foreach( object item in items)
				{
					str += System.Environment.NewLine  + item;
				}
				Debug.Log(str);
			}
			
		}



		/// <summary>
		/// Ready only when the dependencies report ready, the request command has completed, and
		/// the cached locale and country code still equal the current ones. A locale or country
		/// change therefore makes it false, so the next requestIfNeeded fetches again.
		/// </summary>
		public bool Initialized {
			get {
				return
				archetypes != null &&
				archetypes.Initialized &&
				collection != null &&
				collection.Initialized &&
				requestCommand != null && 
				requestCommand.Completed &&
				cachedLocale ==TextLocalization.CurrentLocale &&
				countryProvider.Initialized &&
				cachedCountryCode == countryProvider.CountryCode &&
				!awaitingAvailableProducts;
			}
		}

		public ulong Version {
			get {
				return products.Version;
			}
		}

		public int NaivePromoToShow { get; set; }
		ArchetypeID soloArenaProduct;
		ArchetypeID vsArenaProduct;
		ArchetypeID chaosArenaProduct;

		/// <summary>
		/// Hides products not marked purchaseable or without any price.
		/// </summary>
		public IEnumerable<HydraProductData> Products {
			get {
				return products.Where(x => x.Purchaseable && x.Prices.Count > 0);
			}
		}

		public IEnumerable<HydraProductData> TicketProducts {
			get {
				// Tickets are ordered by item count, smallest bundle first.
				var ticketProducts = Products.Where(x => x.StoreCategory == StoreCategory.Tickets).OrderBy(x => x.ItemCount);
				return ticketProducts;
			}
		}

		public IEnumerable<HydraProductData> PackProducts {
			get {
				var packProducts = Products.Where(x => x.StoreCategory == StoreCategory.Packs).OrderBy(x => x.GetOne<SortOrderData>());
				return packProducts;
			}
		}

		public IEnumerable<HydraProductData> GetPackProductsBySet(int set) {
			// Packs without card-set data are skipped rather than matched.
			var packProducts = PackProducts.Where(x => x.Has<HydraCardSetData>() && (x.GetOne<HydraCardSetData>().CardSet == set));
			return packProducts;
		}

		public IEnumerable<HydraProductData> SpecialOffers {
			get {
				ProductTypes[] promoTypes = { ProductTypes.CustomProduct, ProductTypes.Decks };
				// Only custom products and decks that also pass isValidProduct appear, in sort
				// order.
				var specialOffers = Products.Where(x => promoTypes.Contains(x.ProductType) && isValidProduct(x)).OrderBy(x => x.GetOne<SortOrderData>());
				return specialOffers;
			}
		}

		public IEnumerable<HydraProductData> AllStoryProducts {
			get {
				return Products.Where(x => x.ProductType == ProductTypes.Campaigns);
			}
		}

		public IEnumerable<HydraProductData> AvailableStoryProducts {
			get {
				var availableStories = AllStoryProducts.Where(isValidProduct).OrderBy(x => x.GetOne<SortOrderData>());
				return availableStories;
			}
		}

		/// <summary>
		/// With ignoreCase both sides are lowercased, so Foo matches foo; otherwise the match is
		/// exact.
		/// </summary>
		public IEnumerable<HydraProductData> GetStoryProductsByStoryName(string storyName, bool ignoreCase = false) {
			var storyProducts = ignoreCase
				? AvailableStoryProducts.Where(x => x.StoryNames.Select(y => y.ToLower()).Contains(storyName.ToLower()))
				: AvailableStoryProducts.Where(x => x.StoryNames.Contains(storyName));
			return storyProducts;
		}

		/// <summary>
		/// Rejects products already bought or forced unavailable as one-time offers, and those
		/// missing from the available set. For products with a real-money price it also checks the
		/// store history by store product ID.
		/// </summary>
		private bool isValidProduct(HydraProductData product) {
			var otpState = OTPProductState.Get(product.ArchetypeID).Get();
			if (otpState == OTPProductState.States.Purchased ||
			    otpState == OTPProductState.States.ForcedUnavailable ||
			    !ProductIsAvailableToPlayer(product)) {
				return false;
			}
			
			if (product.HasRmtPrice) {
				string productId;
				if (product.TryGetProductID(out productId)) {
					if (Store.History.Any(x => x.ProductID.Equals(productId) && x.Status == IAPProductStatus.PurchaseInProgress)) {
						Debug.Log("False because in history as PurchaseInProgress");
						return false;
					}
					// A purchase found only in the store history is recorded in OTPProductState
					// here, so later calls reject it at the first check.
					if (Store.History.Any(x => x.ProductID.Equals(productId) && x.Status == IAPProductStatus.Purchased)) {
						OTPProductState.Set(product.ArchetypeID, OTPProductState.States.Purchased);
						Debug.Log("False because in history as Purchased");
						return false;
					}
				}
			}
			return true;
		}

		private void handleConnected () {
			requestIfNeeded();
		}

		private void handleDisconnected () {
			// Dropping the command lets requestIfNeeded start a fresh one on the next connect.
			if (requestCommand != null) {
				requestCommand.Interrupt();
				requestCommand = null;
			}
		}

		private void OnDestroy () {
			session.RemoveListener<SessionProvider.Connected>(handleConnected);
			session.RemoveListener<SessionProvider.Disconnected>(handleDisconnected);
			session.RemoveListener<AvailableProducts>(handleAvailableProducts);
			session.RemoveListener<ProductsPurchased>(handlePurchase);
		}

		private void Start () {
			session = SessionProvider.Find();

			session.AddListener<SessionProvider.Connected>(handleConnected);
			session.AddListener<SessionProvider.Disconnected>(handleDisconnected);
			session.AddListener<AvailableProducts>(handleAvailableProducts);
			session.AddListener<ProductsPurchased>(handlePurchase);
			archetypes = Archetypes.Find();
			collection = Collection.Find();
			accountProvider = AccountProvider.Find();
			started = true;
			// The request runs here only if Request has already set requested; otherwise it waits
			// for Request or a connect.
			requestIfNeeded();
			errorHandler = new ProductsErrorHandler(Finder.FindOrThrow<ErrorQueue>());
			Finder.FindOrThrow(out countryProvider);
		}

		private string countryCode { get { return countryProvider.Initialized ? countryProvider.CountryCode : null; } }

		/// <summary>
		/// Looked up on first access and kept for later calls.
		/// </summary>
		public IAPStoreModel Store
		{
			get
			{
				if (store == null)
				{
					Finder.FindOrThrow(out store);
				}
				return store;
			}
		}

		private void handleAvailableProducts ( AvailableProducts msg ) {
			// Replaces the set rather than merging into it, then clears the waiting flag.
			availableProducts.Clear();
			availableProducts.UnionWith(msg.Products);
			awaitingAvailableProducts = false;
		}

		private void handlePurchase ( ProductsPurchased msg ) {
			// Items without an archetype, or whose archetype carries no product data, are ignored.
			foreach ( Item item in msg.itemsPurchased ) {
				ArchetypeComponent archComponent;
				if(item.ArchetypeID != null && archetypes.All.TryGetValue(item.ArchetypeID, out archComponent) )
				{
					HydraProductData productData;
					if(archComponent.TryGetOne(out productData) )
					{
						if(productData.MaxPurchases == 1)
						{
							// Only products which can only be purchased once should be removed.
							availableProducts.Remove(item.ArchetypeID);
							Debug.LogFormat("Removing archID {0} from available products after purchase", item.ArchetypeID);
						}
					}
				}
			}
		}

		public bool ProductIsAvailableToPlayer (ArchetypeID archID) {
			return availableProducts.Contains(archID);
		}

		public bool ProductIsAvailableToPlayer (HydraProductData product) {
			return ProductIsAvailableToPlayer(product.ArchetypeID);
		}


		/// <summary>
		/// Waits until Start has run, then interrupts any unfinished request and starts a new one
		/// whatever Initialized says. It yields until the request ends, so a caller's coroutine can
		/// wait on the refresh.
		/// </summary>
		public IEnumerator RefreshProducts () {
			while ( !started ) {
				yield return null;
			}
			requested = true;
			if ( requestCommand != null ) {
				if ( !requestCommand.Completed ) {
					requestCommand.Interrupt();
				}
			}
			requestCommand = request().WithInterrupt();
			yield return requestCommand.Execute();
		}

		/// <summary>
		/// Maps an adventure mode to its stored arena product id and returns that archetype; any
		/// other mode throws ArgumentException.
		/// </summary>
		public ArchetypeComponent GetDraftForMode ( AdventureModes mode ) {
			ArchetypeID id;
			switch ( mode ) {
				case AdventureModes.Chaos:
					id = chaosArenaProduct;
					break;
				case AdventureModes.Quest:
					id = soloArenaProduct;
					break;
				case AdventureModes.Conquest:
					id = vsArenaProduct;
					break;
				default:
					throw new System.ArgumentException(string.Format("AdventureMode not recognized: {0}", mode));
					}
			return archetypes.All[id];
		}

		/// <summary>
		/// Find the only object of this type.
		/// </summary>
		public static ProductsProvider Find () {
			return Finder.FindOrThrow<ProductsProvider>();
		}

		private bool requested = false;
		public void Request () {
			requested = true;
			requestIfNeeded();
		}

		/// <summary>
		/// Requests data if neccesary and can be completed.
		/// </summary>
		private void requestIfNeeded () {
			// Skips when data is already current, Start has not run, or nothing has asked for a
			// request. An unfinished command is left running rather than replaced.
			if ( !Initialized && started && requested ) {
				if ( requestCommand == null || requestCommand.Completed ) {
					requestCommand = request().WithInterrupt();
					requestCommand.Execute();
				}
			}
		}

		/// <summary>
		/// Prepares real-money prices on every product first, then builds IAP products only for
		/// those that list an ID for the given store name.
		/// </summary>
		public IEnumerable<IAPProduct> GetProductsForInitialization(string storeName)
		{
			foreach(HydraProductData product in products )
			{
				product.ConfigureRmtPrice();
			}
			return products.Where(x => x.IAPProductIDs.ContainsKey(storeName)).Select(x => x.CreateIAPProduct());
		}

		/// <summary>
		/// The packs the collection holds at least one of, in archetype order.
		/// </summary>
		public List<PackData> GetAllUnopenedPacks () {
			var packs = new List<PackData>();
			foreach ( ArchetypeComponent archetype in archetypes.All.Values ) {
				PackData pack;
				if ( archetype.TryGetOne(out pack) && collection.GetTotalCount(archetype.ArchetypeID) > 0 ) {
					packs.Add(pack);
				}
			}
			return packs;
		}

		/// <summary>
		/// The pack with how many of it the collection holds.
		/// </summary>
		public ArchetypeStack GetOwnedPackCount ( PackData pack ) {
			ArchetypeComponent archetype = pack.GetOne<ArchetypeComponent>();
			return new ArchetypeStack(archetype, collection.GetTotalCount(archetype.ArchetypeID));
		}
	}
}
