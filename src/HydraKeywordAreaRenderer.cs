/*
 * Builds the entry list for a sibling VersionedListRenderer from the model's icons, capped at its
 * MaxRenderers. When there are more icons than slots, the last slot is given to a plus icon that
 * stands for the hidden ones. Awake binds listData as the renderer's model, so each dirtyUpdate
 * only refills newData and hands it over with listData.Set.
 */
using UnityEngine;

[RequireComponent(typeof(VersionedListRenderer))]
public class HydraKeywordAreaRenderer : VersionedSubscriber<CardIconAreaModel>
{
	VersionedListRenderer list;
	FlashingCardIcon plusIcon;
	readonly VersionedList<FlashingCardIcon> listData = new VersionedList<FlashingCardIcon>();
	readonly System.Collections.Generic.List<FlashingCardIcon> newData = new System.Collections.Generic.List<FlashingCardIcon>();

	void Awake()
	{
		list = GetComponent<VersionedListRenderer>();
		list.Model = listData;
	}

	#region implemented abstract members of VersionedSubscriber

	protected override void dirtyUpdate()
	{
		newData.Clear();

		// Example: with MaxRenderers 4 and 6 icons, overflow is true and max is 3, so icons 0 to 2
		// are shown and slot 4 holds the plus icon. With exactly 4 icons, all 4 are shown.
		bool overflow = (model.Icons.Count > list.MaxRenderers);

		int max = (list.MaxRenderers - (overflow ? 1 : 0));

		for (int i = 0; i < max && i < model.Icons.Count; ++i)
		{
			newData.Add(model.Icons[i]);
		}

		if (overflow)
		{
			bool doIt = false;

			for (int i = max; i < model.Icons.Count; ++i)
			{
				if (model.Icons[i].New)
				{
					doIt = true;
					model.Icons[i].New = false;
				}
			}

			if (doIt)
			{
				plusIcon = new FlashingCardIcon(HydraCardIcon.Plus, true);
			}
			else if (plusIcon == null)
			{
				plusIcon = new FlashingCardIcon(HydraCardIcon.Plus, false);
			}

			newData.Add(plusIcon);
		}

		listData.Set(newData);
	}

	#endregion
}
