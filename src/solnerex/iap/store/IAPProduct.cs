using System.Globalization;
using solnerex.core.archetypes;

namespace solnerex.iap.store
{
	/// <summary>
	/// One product of a store's catalog, with the price the store quotes and how its last purchase went.
	/// </summary>
	public class IAPProduct
	{
		public static CultureInfo CultureInformation = CultureInfo.InvariantCulture;
		public static string CountryCode;
		public static string CurrencyCode;

		public static string CultureCode
		{
			get { return CultureInformation.Name; }
		}

		public readonly string ProductID;
		public ArchetypeID ArchetypeID;
		public IAPProductTypes ProductType;
		public IAPProductStatus Status = IAPProductStatus.DEFAULT;
		public string Label;
		public string Description;
		public decimal Price;
		public string Hash;
		public bool Purchaseable;
		public string FailReason;
		public IAPReceipt Receipt;

		public IAPProduct(string productID)
		{
			ProductID = productID;
		}

		public string PriceString
		{
			get { return Price.ToString("C", CultureInformation); }
		}
	}
}
