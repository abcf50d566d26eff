/*
 * Selection behaviour that keeps at most one item. Set keeps only the first of the given items.
 * The serialized mode decides whether Clear empties the selection and whether an empty selection
 * is refilled with the list's first item.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ListSelectOne : ListSelectionBehavior
{
	[SerializeField] private Behaviors behavior = Behaviors.Default;

	public ListSelectOne()
	{
		
	}

    private void Awake()
    {
		autoSelect();
    }

    public override void Set(IEnumerable<object> items)
    {
		if(items.Any())
		{
			base.Set(items.Take(1));
			autoSelect();
		}
		else
		{
			Clear();	
		}
    }

	public override void Clear()
	{
		// In Default mode, Clear and a Set with no items leave the current item selected.
		if(behavior != Behaviors.Default)
		{
			base.Clear();
		}
		autoSelect();
	}

	private void autoSelect()
	{
		if(behavior == Behaviors.AutoSelectFirst && selected.Count == 0)
		{
			var list = GetComponent<VersionedListRenderer>();
			var itemEnumerator = list.Model.GetEnumerator();
			// This Set reenters the override; the selection then holds one item, so autoSelect
			// does not recurse further.
			if(itemEnumerator.MoveNext())
				Set(itemEnumerator.Current);
		}
	}

	public enum Behaviors
	{
		Default,
		AllowUnselect,
		AutoSelectFirst
	}
}
