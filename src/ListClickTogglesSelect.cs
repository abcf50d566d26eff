/*
 * On a primary press, toggles the clicked item in the list's selection and sets the whole new
 * selection at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.input.click;

public class ListClickTogglesSelect : ListClickBehaviour
{
	public ListClickTogglesSelect()
	{
		
	}
	
	protected override void onItemClicked (ClickedEvent click, int index, IHydraItemRenderer item)
	{
		if(click.IsPrimaryPress())
		{
			List<object> newSelection = new List<object>(list.Selected);
			if(list.Selected.Contains(item.Data))
			{
				newSelection.Remove(item.Data);
			}
			else
			{
				// Inserting at the front means a behaviour that keeps only the first item, such as
				// ListSelectOne, ends up with the newly clicked one.
				newSelection.Insert(0, item.Data);
			}
			list.Selected.Set(newSelection);
		}
	}
}
