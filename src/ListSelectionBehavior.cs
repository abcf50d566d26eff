/*
 * Holds a list's selection as a versioned set of objects that can be enumerated, tested and
 * replaced. Version exposes the set's version so views can notice changes. Set and Clear are
 * virtual so subclasses can restrict the selection, and the params overload goes through the
 * virtual one, so restrictions apply to both.
 */
using UnityEngine;
using solnerex.core.layout.itemlist;
using System.Collections.Generic;
using System.Linq;
using System;

public class ListSelectionBehavior : MonoBehaviour, IEnumerable<object>, IVersionedModel
{
	protected readonly VersionedSet<object> selected = new VersionedSet<object>();

	public ListSelectionBehavior()
	{
		
	}

    IEnumerator<object> IEnumerable<object>.GetEnumerator()
    {
		return getEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
		return getEnumerator();
    }

	public bool Contains(object item) 
	{
		return selected.Contains(item);
	}

	public int Count { get { return selected.Count; } }

	public void Set(params object[] items)
	{
		Set((IEnumerable<object>)items);
	}

	public virtual void Set(IEnumerable<object> items)
	{
		selected.Set(items);
	}
	
	public virtual void Clear()
	{
		selected.Clear();
	}

	public virtual ulong Version { get { return selected.Version; } }
	protected virtual IEnumerator<object> getEnumerator()
	{
		return selected.GetEnumerator();
	}
}
