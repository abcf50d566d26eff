using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.iap.store
{
	/// <summary>
	/// A store that sells products for real money: its catalog, the purchases made in this session
	/// (History), and the purchase itself, which each store does its own way.
	/// </summary>
	public abstract class IAPStoreModel : MonoBehaviour, IVersionedModel
	{
		public readonly Dictionary<string, IAPProduct> Catalog = new Dictionary<string, IAPProduct>();
		public readonly List<IAPProduct> History = new List<IAPProduct>();
		public bool DebugLogging;

		public ulong Version { get; private set; }

		/// <summary>
		/// True once Initialize has filled the catalog.
		/// </summary>
		public bool CatalogAvailable { get; private set; }

		/// <summary>
		/// A store without a name has no product ids, so it offers nothing.
		/// </summary>
		public virtual string StoreName
		{
			get { return string.Empty; }
		}

		public abstract bool IsStoreAvailable { get; }

		protected abstract IEnumerator preInitialize();

		protected abstract IEnumerator populateCatalog();

		protected abstract IEnumerator purchase(IAPProduct product);

		protected abstract void uninitialize();

		/// <summary>
		/// Fills the catalog with the products the provider hands over for this store.
		/// </summary>
		public IEnumerator Initialize(IIAPProductProvider provider)
		{
			yield return preInitialize();
			Catalog.Clear();
			foreach (var product in provider.GetProductsForInitialization(StoreName))
				Catalog[product.ProductID] = product;
			yield return populateCatalog();
			CatalogAvailable = true;
			Version++;
		}

		public IAPPurchaseCommand GetPurchaseCommand(string productID)
		{
			return new IAPPurchaseCommand(this, Catalog[productID]);
		}

		/// <summary>
		/// A store that is not available refuses the purchase; otherwise the store's own purchase
		/// decides how it ends.
		/// </summary>
		public IEnumerator Purchase(IAPProduct product)
		{
			History.Add(product);
			product.Status = IAPProductStatus.PurchaseInProgress;
			product.FailReason = null;
			Version++;
			if (IsStoreAvailable)
				yield return purchase(product);
			if (product.Status == IAPProductStatus.PurchaseInProgress)
			{
				product.Status = IAPProductStatus.FAILED;
				product.FailReason = "store.unavailable";
			}
			if (DebugLogging)
				Debug.LogFormat("{0} purchase of {1}: {2}", StoreName, product.ProductID, product.Status);
			Version++;
		}

		void OnDestroy()
		{
			uninitialize();
		}
	}
}
