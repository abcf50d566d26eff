/*
 * View for one DataComponent that publishes it through the SubscriptionProvider on its object.
 * Setting Model hands the provider the component's own composition, or wraps the component in a
 * new DataComposition when it has none. The provider is fetched through GetComponentForced on
 * first use of Data.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.rewards.data
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public abstract class DataComponentProviderView<T> : MonoBehaviour, IView<T>  where T : DataComponent
	{
		private SubscriptionProvider subscriptionProvider;
		private T model = null;

		protected DataComponentProviderView()
		{
			
		}

		public DataComposition Data 
		{
			get
			{
				if(subscriptionProvider == null)
				{
					subscriptionProvider = gameObject.GetComponentForced<SubscriptionProvider>();
				}
				return subscriptionProvider.Data;
			}
			set
			{
				if(subscriptionProvider == null)
				{
					subscriptionProvider = gameObject.GetComponentForced<SubscriptionProvider>();
				}
				subscriptionProvider.Data = value;
			}
		}

		public virtual T Model 
		{
			get { return model; }
			set 
			{
				model = value;
				// Model must not be set to null, since its Composition is read at once.
				if(model.Composition == null)
				{
					Data = new DataComposition(model);
				}
				else
				{
					Data = model.Composition;
				}
			}
		}
	}
}
