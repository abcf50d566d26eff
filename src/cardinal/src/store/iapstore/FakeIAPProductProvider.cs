/*
 * Provides a fixed list of ten consumable products and always reports itself as initialized; the
 * same list is returned whatever store name is passed.
 */
using solnerex.core.archetypes;
using solnerex.iap.store;
using System.Collections.Generic;

namespace cardinal.src.store.iapstore
{
	public class FakeIAPProductProvider : IIAPProductProvider
	{
		List<IAPProduct>products = new List<IAPProduct>();

        public FakeIAPProductProvider()
		{
			products = new List<IAPProduct>();
			// Every product is built with the same archetype ID, so only the product IDs tell them
			// apart.
			products.Add(createProduct("ELCC01IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCC02IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCC03IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCC04IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCC05IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCC06IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCT01IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCT02IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCT03IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
			products.Add(createProduct("ELCT04IODG01", new ArchetypeID("deadbeef-f00d-cafe-dead-beeff00dcafe")));
		}

		public bool Initialized
		{
			get { return true; }
		}

		public IEnumerable<IAPProduct> GetProductsForInitialization(string storeName)
		{
			// Returns the stored list itself, so the same instance goes to every caller.
			return products;
		}

		/// <summary>
		/// Each product gets the given ID, the given archetype and the Consumable type; every other
		/// property keeps what IAPProduct's constructor sets.
		/// </summary>
		private IAPProduct createProduct(string id, ArchetypeID arch)
		{
			IAPProduct p = new IAPProduct(id);
			p.ArchetypeID = arch;
			p.ProductType = IAPProductTypes.Consumable;
			return p;
		}
	}
}
