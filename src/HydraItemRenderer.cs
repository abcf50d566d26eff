/*
 * Base for list item renderers holding a typed Data value, a selection flag and an index.
 * Redrawing is deferred: a real change only marks the renderer dirty, and the next Update calls
 * dirtyUpdate once, so several changes in one frame give one redraw.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.layout.itemlist;
using solnerex.core.input.click;
using System;

public abstract class HydraItemRenderer<T> : MonoBehaviour, IHydraItemRenderer<T>
{
	private bool _Selected = false;
	private int _Index;
	private T _Data;

	private bool dirty = false;

	protected HydraItemRenderer()
	{
		
	}

	object IListItem.Data 
	{
		get
		{
			return Data;
		}
		set
		{
			// A value of the wrong type logs a warning and is stored as default(T), like null,
			// instead of throwing.
			T castData = default(T);
			if(value is T)
			{
				castData = (T)value;
			}
			else if(value != null)
			{
				Debug.LogWarning(String.Format("Data type mismatch. Expecting {0} got {1}", typeof(T), value.GetType()));
			}
			Data = castData;
		}
	}

	public bool Selected 
	{
		get { return _Selected; }
		set
		{
			if(_Selected != value)
			{
				_Selected = value;
				markDirty();
			}
		}
	}

	public int Index 
	{
		get { return _Index; }
		set
		{
			if(_Index != value)
			{
				_Index = value;
				markDirty();
			}
		}
	}

	public T Data 
	{
		get { return _Data; }
		set
		{
			if(!CoreUtils.Equals(_Data, value))
			{
				_Data = value;
				// Setting Data to null stores it without calling dataChanged or marking dirty, so
				// what was last drawn stays.
				if(!Equals(_Data, null))
				{
					dataChanged();

					markDirty();
				}
			}
		}
	}

	protected virtual void dataChanged()
	{
		
	}

	protected virtual void dirtyUpdate()
	{

	}

	private void markDirty()
	{
		dirty = true;
	}

	protected virtual void Update()
	{
		if(dirty)
		{
			dirty = false;
			dirtyUpdate();
		}
	}
}
