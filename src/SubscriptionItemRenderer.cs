/*
 * A base list-item renderer that holds a data composition and forwards its Composition to the
 * required SubscriptionProvider on the same object. It defers redraws: changes to Data, Selected
 * or Index only set a dirty flag. The subclass's dirtyUpdate then runs on the next OnEnable or
 * Update while Data is non-null.
 */
using solnerex.core.data.composition;
using solnerex.core.layout.itemlist;
using UnityEngine;

[RequireComponent(typeof(SubscriptionProvider))]
public abstract class SubscriptionItemRenderer
	: MonoBehaviour
	, IHydraItemRenderer<IDataComposition>
	, IListItem
{
	private SubscriptionProvider provider;

	private IDataComposition _Data;
	public IDataComposition Data
	{
		get { return _Data; }
		set
		{
			if (_Data != value)
			{
				_Data = value;
				updateProvider();
				markDirty();
			}
		}
	}

	private void updateProvider()
	{
		if (provider != null)
		{
			provider.Data = Data != null ? Data.Composition : null;
		}
	}

	private bool _Selected;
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

	private int _Index = -1;
	public int Index
	{
		get { return _Index; }
		set
		{
			if (_Index != value)
			{
				_Index = value;
				markDirty();
			}
		}
	}

	object IListItem.Data
	{
		get { return Data; }
		// A value that is not a composition becomes null, which clears Data and the provider.
		set { Data = value as IDataComposition; }
	}

	private bool dirty = false;
	private void markDirty()
	{
		dirty = true;
	}

	protected abstract void dirtyUpdate();

	protected virtual void Awake()
	{
		provider = GetComponent<SubscriptionProvider>();

		// Data may be set before Awake while provider is still null, so the provider is synced
		// again here.
		updateProvider();
	}

	protected virtual void OnEnable()
	{
		if (Data != null && dirty)
		{
			dirty = false;
			dirtyUpdate();
		}
	}

	protected virtual void Update()
	{
		if (Data != null && dirty)
		{
			dirty = false;
			dirtyUpdate();
		}
	}

	GameObject IGameObject.gameObject { get { return gameObject; } }
	Transform IGameObject.transform { get { return transform; } }
}
