/*
 * Creates and destroys item views for an item list. Data carrying finish-deck data gets the
 * finish-button prefab; anything else, including null data, gets the card prefab. Each view is
 * instantiated under this transform with the data's composition, and releasing a view destroys its
 * GameObject.
 */
namespace cardinal.src.card
{
	using solnerex.core.data.composition;
	using solnerex.core.layout.itemlist;
	using hydra.deckeditor.data;
	using UnityEngine;

	public class CardTileProviderSource : MonoBehaviour, IProviderSource<SubscriptionProvider, IDataComposition>
	{
		[SerializeField]
		private SubscriptionProvider cardRenderPrefab;

		[SerializeField]
		private SubscriptionProvider finishButtonPrefab;

		public SubscriptionProvider Acquire(IDataComposition data)
		{
			if (data != null && data.Has<FinishDeckData>())
			{
				return GameObjectUtil.InstantiateWithDataComposition(finishButtonPrefab, transform, data.Composition);
			}
			else
			{
				return GameObjectUtil.InstantiateWithDataComposition(cardRenderPrefab, transform, data?.Composition);
			}
		}

		public void Release(SubscriptionProvider provider)
		{
			Destroy(provider.gameObject);
		}
	}
}
