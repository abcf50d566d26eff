/*
 * Rebuilds one reward item under this transform for each reward kind the subscribed promise data
 * flags, in the fixed order deck, pack, card, gold.
 */
using System.Collections.Generic;
using cardinal.src.ui;
using solnerex.core.data;
using UnityEngine;
using cardinal.src.rewards.promises;

namespace cardinal.src.campaign.ui
{
	public class RewardPromiseList : VersionedSubscriber<HydraRewardPromiseData>, IPrefabProvider<PromiseTypes>
	{
		[SerializeField]
		private RewardPromiseItem itemPrefab;

		private readonly List<PromiseTypes> rewards = new List<PromiseTypes>();

		private readonly List<IView<PromiseTypes>> items = new List<IView<PromiseTypes>>();

		protected override void dirtyUpdate()
		{
			// Old views are destroyed and both lists cleared first, so repeated updates do not
			// pile up items.
			foreach (IView<PromiseTypes> item in items)
			{
				if (item != null && ((Component)item).gameObject != null)
				{
					Destroy(((Component)item).gameObject);
				}
			}
			items.Clear();
			rewards.Clear();
			if (base.model.HasDeckReward)
			{
				rewards.Add(PromiseTypes.Deck);
			}
			if (base.model.HasPackReward)
			{
				rewards.Add(PromiseTypes.Pack);
			}
			if (base.model.HasCardReward)
			{
				rewards.Add(PromiseTypes.Card);
			}
			if (base.model.HasGoldReward)
			{
				rewards.Add(PromiseTypes.Gold);
			}
			CardinalListUtil.GenerateItems(rewards, this, base.transform, items);
		}

		IView<PromiseTypes> IPrefabProvider<PromiseTypes>.GetPrefab(PromiseTypes datum)
		{
			// Every promise type except NONE maps to the same item prefab; NONE gets none.
			switch (datum)
			{
			case PromiseTypes.NONE:
				return null;
			default:
				return itemPrefab;
			}
		}
	}
}
