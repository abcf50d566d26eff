using System.Collections;
using solnerex.core.data.async;
using UnityEngine;

namespace solnerex.iap.store
{
	/// <summary>
	/// Makes the store model this platform buys through and fills its catalog once the product
	/// provider has its data; Initialized turns true when the catalog is in.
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
			if (model == null)
				model = getStoreModel();
			var provider = getProductProvider();
			while (!provider.Initialized)
				yield return null;
			yield return model.Initialize(provider);
			Initialized = true;
		}
	}
}
