/*
 * Rebuilds the lane preview items whenever the subscribed scenario lanes data changes, picking a
 * prefab per lane from its rule type and size.
 */
using System.Collections.Generic;
using cardinal.src.campaign.data;
using cardinal.src.ui;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.src.campaign.ui
{
	public class LanePreviewList : VersionedSubscriber<ScenarioLanesData>, IPrefabProvider<LanePreviewModel>
	{
		[SerializeField]
		private LanePreviewItem lane2Prefab;

		[SerializeField]
		private LanePreviewItem lane4Prefab;

		[SerializeField]
		private LanePreviewItem lane6Prefab;

		[SerializeField]
		private LanePreviewItem lane8Prefab;

		[SerializeField]
		private LanePreviewItem globalModPrefab;

		[SerializeField]
		private RectTransform lanesRoot;

		[SerializeField]
		private RectTransform globalModRoot;

		private readonly List<IView<LanePreviewModel>> items = new List<IView<LanePreviewModel>>();

		protected override void dirtyUpdate()
		{
			// Previously generated views are destroyed before regenerating, so each update starts
			// from an empty list.
			foreach (IView<LanePreviewModel> item in items)
			{
				if (item != null && ((Component)item).gameObject != null)
				{
					Destroy(((Component)item).gameObject);
				}
			}
			items.Clear();
			CardinalListUtil.GenerateItems(base.model.Lanes, this, lanesRoot, items);
			// With a global rule, the last generated item is moved under globalModRoot; this takes
			// the global entry to be the last one in Lanes, and the list must not be empty.
			if (base.model.HasGlobalRule)
			{
				IView<LanePreviewModel> lastAdded = items[items.Count - 1];
				((Component)lastAdded).transform.SetParent(globalModRoot);
			}
		}

		IView<LanePreviewModel> IPrefabProvider<LanePreviewModel>.GetPrefab(LanePreviewModel datum)
		{
			// Global rules get their own prefab whatever their size.
			if (datum.RuleType == LaneRuleType.global)
			{
				return globalModPrefab;
			}
			// Lane sizes other than 2, 4, 6 or 8 get no prefab.
			switch (datum.Size)
			{
			case 2:
				return lane2Prefab;
			case 4:
				return lane4Prefab;
			case 6:
				return lane6Prefab;
			case 8:
				return lane8Prefab;
			default:
				return null;
			}
		}
	}
}
