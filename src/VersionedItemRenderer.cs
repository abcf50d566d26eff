/*
 * Base for list item renderers whose Data is a versioned model. A redraw happens when Selected or
 * Index change, or when Data's Version differs from the one last drawn. OnEnable runs the same
 * check as Update, so a renderer enabled after changes redraws at once; nothing is drawn while
 * Data is null.
 */
using System;
using UnityEngine;
using solnerex.core;
using solnerex.core.layout.itemlist;
using solnerex.core.input.click;

public abstract class VersionedItemRenderer<T> : MonoBehaviour, IHydraItemRenderer<T> where T : IVersionedModel
{
	private bool _Selected = false;
    private int _Index = -1;

    private bool dirty = false;
    private ulong cachedDataVersion = 0;
    private T _Data;

    protected VersionedItemRenderer()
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
            // Values not of type T, including null, become default(T) without a warning.
            T castData = default(T);
            if(value is T)
            {
                castData = (T)value;
            }
            Data = castData;
        }
    }

    public virtual T Data 
    {
        get { return _Data; }
        set
        {
            if(!CoreUtils.Equals(_Data, value))
            {
                _Data = value;
                // Resetting the cached version to 0 forces a redraw for the new data, unless its
                // Version is itself 0 and nothing else is dirty.
                cachedDataVersion = 0;
            }
        }
    }
    
    public virtual bool Selected 
    {
        get { return _Selected; }
        set
        {
            if (_Selected != value)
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

    private void markDirty()
    {
        dirty = true;
    }

    protected virtual void OnEnable()
    {
        if(Data != null)
        {
            if(dirty || cachedDataVersion != Data.Version)
            {
                cachedDataVersion = Data.Version;
                dirty = false;
                dirtyUpdate();
            }
        }        
    }

    protected virtual void Update()
    {
        if(Data != null)
        {
            if(dirty || cachedDataVersion != Data.Version)
            {
                cachedDataVersion = Data.Version;
                dirty = false;
                dirtyUpdate();
            }
        }        
    }

    protected abstract void dirtyUpdate();
}
