/*
 * Shows the current dialog cards by handing the model's card list to the ItemList on each dirty
 * update. It also points the axis layout Negative when ReverseLayout is set and Positive
 * otherwise.
 */
using solnerex.core.layout;
using solnerex.core.layout.itemlist;
using UnityEngine;

[RequireComponent(typeof(ItemList), typeof(SimpleAxisArea))]
public class DialogCardSubscriber : VersionedSubscriber<DialogCardsData>
{
	private ItemList cardArea;
	private SimpleAxisArea layout;

	private void Awake()
	{
		cardArea = GetComponent<ItemList>();
		layout = GetComponent<SimpleAxisArea>();
	}

	protected override void dirtyUpdate()
	{
		cardArea.SetData(this.model.Cards);
		if (this.model.ReverseLayout)
		{
			layout.Direction = solnerex.core.direction.Direction.Negative;
		}
		else
		{
			layout.Direction = solnerex.core.direction.Direction.Positive;
		}
	}
}
