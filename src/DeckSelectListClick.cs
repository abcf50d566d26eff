/*
 * Handles clicks in a deck selection list, where a primary press on an item selects its data. A
 * press that misses every item clears the selection, unless the press landed on one of the
 * configured ignore transforms.
 */
using UnityEngine;
using solnerex.core.layout.itemlist;
using solnerex.core;
using solnerex.core.input;
using solnerex.core.input.click;

public class DeckSelectListClick : ListClickBehaviour {

	/// <summary>
	/// Transforms that must not clear the selection when a press lands outside the list items.
	/// </summary>
	[SerializeField] private Transform[] ignoreClickTransforms;

	protected override void onItemClicked(ClickedEvent click, int index, IHydraItemRenderer item)
	{
		if (ClickUtil.IsPrimaryPress(click))
			list.Selected.Set(item.Data);

	}

	/// <summary>
	/// Runs the base handling first, then clears the selection only when no ignore transform
	/// appears in the press's Down collection.
	/// </summary>
	protected override void nonItemMouseEvent(PressStartedEvent evt) {
		base.nonItemMouseEvent(evt);

		bool CLICKED = true;
		for(int i = 0; i < ignoreClickTransforms.Length; i++)
		{
			if (evt.Press.Down.Contains(ignoreClickTransforms[i]))
			{
				CLICKED = false;
				break;
			}
		}

		if (CLICKED)
			list.Selected.Clear();
	}
}
