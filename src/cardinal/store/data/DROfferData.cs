/*
 * Plain data classes that JsonFx fills from store-offer JSON, each public field bound to the key
 * named in its JsonName attribute. An offer nests prices, localized media, items and an optional
 * subscription. Items can nest further items through bundledItems, and prices and item values
 * share the currency-amount shape.
 */
using JsonFx.Json;

namespace cardinal.store.data {
	public class DROfferData {
		
		[JsonName("id")]
		public string id;
		[JsonName("descriptions")]
		public DRLocalizedDescription[] descriptions;
		/// <summary>
		/// startDate, endDate and deliveryDate are raw longs, and nothing here converts them.
		/// </summary>
		[JsonName("startDate")]
		public long startDate;
		[JsonName("endDate")]
		public long endDate;
		[JsonName("deliveryDate")]
		public long deliveryDate;
		
		
		
		[JsonName("prices")]
		public DRPrice[] prices;
		/// <summary>
		/// localized images.
		/// </summary>
		[JsonName("images")]
		public DRLocalizedWebResource[] images;
		/// <summary>
		/// localized videos.
		/// </summary>
		[JsonName("videos")]
		public DRLocalizedWebResource[] videos;
		[JsonName("items")]
		public DRItem[] items;
		[JsonName("subscription")]
		public DRSubscription subscription;
		[JsonName("tags")]
		public string[] tags;
		
	}
	
	public class DRPrice {
		[JsonName("id")]
		public string id;
		[JsonName("price")]
		public DRCurrencyAmount price;
		/// <summary>
		/// priceOriginal has the same shape as price, so both carry a currency code, a symbol and
		/// amounts.
		/// </summary>
		[JsonName("priceOriginal")]
		public DRCurrencyAmount priceOriginal;
		[JsonName("paymentForms")]
		public string[] paymentForms;
	}
	
	public class DRLocalizedWebResource {
		[JsonName("id")]
		public string id; 
		[JsonName("label")]
		public string label;
		[JsonName("uri")]
		public string uri;
		[JsonName("locale")]
		public string locale;
		[JsonName("descriptions")]
		public DRLocalizedDescription[] descriptions;
		[JsonName("attachedFiles")]
		public string[] attachedFiles;
		[JsonName("archetype")]
		public string archetype;
	}
	
	
	
	/// <summary>
	/// Subscription details associated with an offer.
	/// </summary>
	public class DRSubscription {
		
		[JsonName("id")]
		public string id;
		/// <summary>
		/// duration, trialDuration and billingInterval are plain longs with no unit handling here.
		/// </summary>
		[JsonName("duration")]
		public long duration;
		[JsonName("trialDuration")]
		public long trialDuration;
		[JsonName("billingInterval")]
		public long billingInterval;
		[JsonName("recurring")]
		public bool recurring;
	}
	
	public class DRItem {
		[JsonName("id")]
		public string id;
		[JsonName("descriptions")]
		public DRLocalizedDescription[] descriptions;
		[JsonName("images")]
		public DRLocalizedWebResource[] images;
		[JsonName("videos")]
		public DRLocalizedWebResource[] videos;
		
		[JsonName("monetaryValue")]
		public DRCurrencyAmount monetaryValue;
		[JsonName("quantity")]
		public long quantity;
		/// <summary>
		/// items bundled with this item.
		/// </summary>
		[JsonName("bundledItems")]
		public DRItem[] bundledItems;
	}
	
	
	
	public class DRCurrencyAmount {
		
		[JsonName("isoCode")]
		public string isoCode;
		/// <summary>
		/// the type of currency this is.
		/// </summary>
		[JsonName("type")]
		public string type; 
		[JsonName("symbol")]
		public string symbol;
		[JsonName("amount")]
		public long amount;
	    /// <summary>
	    /// The JSON key decimalAmount fills a field named amountDecimal, so the wire name and the
	    /// C# name differ; amount and amountDecimal are read independently of each other.
	    /// </summary>
	    [JsonName("decimalAmount")]
	    public float amountDecimal;
    }
	
}
