/*
 * Feeds a ListData model's Items into the ItemList on the same object: when start runs, when the
 * model changes, and on every update call.
 */
using UnityEngine;
using solnerex.core.layout.itemlist;

public class ListDataSubscriber : ListDataSubscriber<ListData>
{
	public ListDataSubscriber()
	{

	}
}

[RequireComponent(typeof(ItemList))]
public abstract class ListDataSubscriber<T> : Subscriber<T> where T : ListData 
{
	private ItemList _list;

	protected ListDataSubscriber()
	{
		
	}

	protected ItemList list { get { return _list; } }

	protected override void start()
	{
		base.start();
		_list = GetComponent<ItemList>();
		
		initializeListIfNeeded();
	}
	
	protected override void modelChanged()
	{
		base.modelChanged();

		initializeListIfNeeded();
	}

	protected void initializeListIfNeeded()
	{
		// Covers modelChanged arriving before start has fetched the list, and start running while
		// no model is set.
		if(list != null && model != null)
		{
			initializeList();
		}
	}
	
	protected virtual void initializeList()
	{
		list.SetData(model.Items);
	}

	protected override void update()
	{
		base.update();

		list.SetData(model.Items);
	}
}
