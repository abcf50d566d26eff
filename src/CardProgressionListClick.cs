/*
 * Handles clicks in a card progression list, where a primary press on an item makes that item's
 * data the list's selection.
 */
using UnityEngine;
using solnerex.core.layout.itemlist;
using solnerex.core;
using solnerex.core.input;
using solnerex.core.input.click;

public class CardProgressionListClick : ListClickBehaviour {

	protected override void onItemClicked(ClickedEvent click, int index, IHydraItemRenderer item)
	{
		if (ClickUtil.IsPrimaryPress(click))
			list.Selected.Set(item.Data);

	}
}
