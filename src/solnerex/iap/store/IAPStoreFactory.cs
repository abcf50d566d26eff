using System.Collections;
using solnerex.core.data.async;
using UnityEngine;

namespace solnerex.iap.store
{
	/// <summary>
	/// Once the product provider has its data (the country the store model reads among it), makes
	/// the store model this platform buys through and fills its catalog; Initialized turns true
	/// when the catalog is in.
	/// </summary>
	public abstract class IAPStoreFactory : MonoBehaviour, IAsyncData
	{
		IAPStoreModel model;
		bool requested;

		protected abstract IIAPProductProvider getProductProvider();

		protected abstract IAPStoreModel getStoreModel();

		public bool Initialized { get; private set; }

		public void Request()
		{
			if (requested)
				return;
			requested = true;
			StartCoroutine(initialize());
		}

		IEnumerator initialize()
		{
			var provider = getProductProvider();
			while (!provider.Initialized)
				yield return null;
			if (model == null)
				model = getStoreModel();
			yield return model.Initialize(provider);
			Initialized = true;
		}
	}
}
