/*
 * Selection behaviour that refuses changes: Set and Clear only log a warning and leave the
 * selection as it is.
 */
using UnityEngine;
using solnerex.core.layout.itemlist;
using System.Collections.Generic;

public class ListSelectNoop : ListSelectionBehavior
{
	public ListSelectNoop()
	{
		
	}

    public override void Set(IEnumerable<object> items)
    {
		Debug.LogWarning("Select disabled.");
    }

    public override void Clear()
    {
		Debug.LogWarning("Select disabled.");
    }
}
