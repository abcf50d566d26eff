/*
 * Abstract data provider that keeps the product catalogue both as a list and as a dictionary keyed
 * by product ID, along with pending transactions, the current transaction and a loading state.
 * initProducts builds each product through the overridable create hook, adds it, and then sets the
 * state to Loading. Clear empties both collections, sets the state back to Loading and marks the
 * provider dirty. The NonSerialized flags are kept out of serialization.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.data.composition;
using solnerex.iap;

namespace solnerex.core.iap
{
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public abstract class IAPProducts : DataProvider
	{
		protected static readonly Type[] requiredComponents =
			{
				typeof( IAPProductComponent ),
			};

		public enum ProductsState
		{
			Uninitialized = 0,
			Loading,
			Loaded,
			LoadingError,
		}

		/// <summary>
		/// Add and Remove change products and productsMap together. Adding an ID that is already
		/// present appends a second list entry but overwrites the single map entry.
		/// </summary>
		public List<IAPProductComponent> products = new List<IAPProductComponent>();
		public Dictionary<string, IAPProductComponent> productsMap = new Dictionary<string, IAPProductComponent>();

		public List<IAPProductTransactionComponent> pendingTransactions = new List<IAPProductTransactionComponent>();
		public ProductsState LoadingState = ProductsState.Uninitialized;
		public string LoadingError = null;

		public IAPProductTransactionComponent currentTransaction = null;

		[NonSerialized]
		public bool throwLoadingErrorForProducts = false;
		[NonSerialized]
		public int createPendingProducts = 0;
		[NonSerialized]
		public bool breakFulfillment = false;
		[NonSerialized]
		public IAPProductTransactionComponent.IAPTransactionState breakFulfillmentWithState;

		protected IAPProducts()
		{
		}

		/// <summary>
		/// Returns the IDs in list order; an empty list gives an empty array.
		/// </summary>
		public string[] getProductIDs()
		{
			var IDs = new string[products.Count];
			for( var i = 0; i < products.Count; ++i )
			{
				var product = products[i];
				IDs[i] = product.ProductID;
			}

			return IDs;
		}

		public virtual void initProducts( string[] productIDs )
		{
			foreach( var id in productIDs )
			{
				Add( Create(id) );
			}

			LoadingState = ProductsState.Loading;
		}

		/// <summary>
		/// Overrides can return a derived product; Create is the public way in to this hook.
		/// </summary>
		protected virtual IAPProductComponent create(string productID)
		{
			var product = new IAPProductComponent( productID );
			var comp = new DataComposition( product );
			return product;
		}

		public IAPProductComponent Create(string productID)
		{
			var product = create( productID );
			return product;
		}

		public void Add( IAPProductComponent product )
		{
			products.Add( product );
			productsMap[ product.ProductID ] = product;
		}

		public void Remove( IAPProductComponent product )
		{
			products.Remove( product );
			productsMap.Remove(product.ProductID);
		}

		public void Clear()
		{
			products.Clear();
			productsMap.Clear();

			LoadingState = ProductsState.Loading;

			markDirty();
		}

		public void MarkDirty()
		{
			markDirty();
		}
	}
}
