using UnityEngine;
using solnerex.core.layout.itemlist;
using System.Collections.Generic;
using solnerex.core.Util;
using solnerex.core.collections;

/// <summary>
/// Selection that ignores every change and only logs a warning.
/// </summary>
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
