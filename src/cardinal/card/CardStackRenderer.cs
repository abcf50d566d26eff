/*
 * Shows a versioned card stack's item by creating one subscription provider from the instantiator
 * on the first change. On every change it hands that provider the stack's current item.
 */
namespace cardinal.card
{
	using cardinal.card.data;
	using solnerex.core.data.composition;
	using UnityEngine;

	/// <summary>
	/// Closes the generic type over CardStack, because Unity cannot attach a generic MonoBehaviour
	/// as a component.
	/// </summary>
	public class CardStackRenderer : CardStackRenderer<CardStack> {}

	public abstract class CardStackRenderer<T> : VersionedSubscriber<T> where T : DataComponent, ICardStack, IVersionedModel
	{
		[SerializeField]
		private TriggeredInstantiator instantiator;

		protected SubscriptionProvider instance{ get; private set; }

		protected override void dirtyUpdate()
		{
			if(instance == null)
			{
				instance = instantiator.Instantiate<SubscriptionProvider>();
			}

			instance.Data = model.GetItem();
		}
	}
}
