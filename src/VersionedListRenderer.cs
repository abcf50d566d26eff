/*
 * Renders a window of a versioned list by instantiating one copy of the item renderer template per
 * shown item, filling each with its model item, selection state and global index, and placing them
 * through the LayoutArea. Its version sums the model, template, layout and selection versions, so
 * a change to any of them triggers a rebuild; MaxRenderers and FirstIndex changes set a local
 * dirty flag handled in Update. IndexOfRenderer maps a live renderer back to its model index for
 * click handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.layout;
using solnerex.core.layout.itemlist;

[RequireComponent(typeof(LayoutArea))][RequireComponent(typeof(ListSelectionBehavior))]
public class VersionedListRenderer : VersionedView<IVersionedList>
{
	[SerializeField][HideInInspector] private MonoBehaviour _itemRenderer;
	private ulong itemRendererVersion = 1;
	
	/// <summary>
	/// A negative value means no cap on how many items are shown.
	/// </summary>
	[SerializeField] private int _MaxRenderers = -1;
	private int _FirstIndex = -1;

	private LayoutArea layout;

	private readonly List<Bounds> itemsBounds = new List<Bounds>();
	private readonly List<IHydraItemRenderer> items = new List<IHydraItemRenderer>();
	private readonly Dictionary<IHydraItemRenderer, int> itemToIndex = new Dictionary<IHydraItemRenderer, int>();

	private IHydraItemRenderer cachedItemRenderer = null;

	private bool dirty = false;
	private bool show = true;

	public VersionedListRenderer()
	{

	}

	[ExposeProperty] public IHydraItemRenderer ItemRenderer
	{
		get { return _itemRenderer as IHydraItemRenderer; }
		set
		{
			if(ItemRenderer != value)
			{
				_itemRenderer = value as MonoBehaviour;
				// Bumping this version makes the base view see a change and rebuild with the new
				// template.
				itemRendererVersion++;
			}
		}
	}

	public int MaxRenderers 
	{
		get { return _MaxRenderers; }
		set
		{
			if(_MaxRenderers != value)
			{
				_MaxRenderers = value;
				markDirty();
			}
		}
	}

	public int FirstIndex 
	{
		get { return _FirstIndex; }
		set 
		{ 
			value = clampFirstIndex(value);
			if(_FirstIndex != value)
			{
				_FirstIndex = value;
				markDirty();
			}
		}
	}

	private int clampFirstIndex(int value)
	{
		if(Model == null)
		{
			value = 0;
		}
		else
		{
			// The upper bound is Count, not Count - 1, so a window starting past the last item is
			// allowed and shows nothing; e.g. with 5 items, 9 becomes 5.
			value = Mathf.Clamp(value, 0, Model.Count);
		}
		return value;
	}
	
	public ListSelectionBehavior Selected { get; private set; }
	
	protected override ulong currentModelVersion
	{
		get
		{
			ulong modelVersion = base.currentModelVersion + itemRendererVersion;
			modelVersion += layout.Version;

			if(Selected != null)
			{
				modelVersion += Selected.Version;
			}

			return modelVersion;
		}
	}

	protected virtual void Awake()
	{
		layout = GetComponent<LayoutArea>();
		Selected = GetComponent<ListSelectionBehavior>();
	}

	private void markDirty()
	{
		dirty = true;
	}

	protected override void Update()
	{
		base.Update();

		if(dirty)
		{
			dirtyUpdate();
		}
	}

	private void reclampFirstIndex()
	{
		// Reassigning through the setter reclamps against the current Model.Count, such as after
		// the list shrinks.
		FirstIndex = FirstIndex;
	}

	public bool Show 
	{
		set
		{
			if(show != value)
			{
				show = value;
				updateVisibility();
			}
		}
	}

	private void updateVisibility()
	{
		for(int i = 0; i < items.Count; i++)
		{
			items[i].gameObject.SetActive(show);
		}
	}

	public int ItemsShown
	{
		get
		{
			var ret = 0;
			if(Model != null)
			{
				// E.g. 10 items, FirstIndex 4, MaxRenderers 3: min(6, 3) gives 3 shown; with
				// MaxRenderers -1 all 6 are shown.
				ret = Model.Count - FirstIndex;
				if(MaxRenderers >= 0)
				{
					ret = Math.Min(ret, MaxRenderers);
				}
			}
			return ret;
		}
	}

	protected override void dirtyUpdate()
	{
		reclampFirstIndex();

		dirty = false;
		var shown = ItemsShown;
		// A new template, or a destroyed one, discards every existing renderer; otherwise only
		// renderers beyond the shown count are destroyed and the rest are reused.
		if(cachedItemRenderer != ItemRenderer || !ItemRenderer.Exists())
		{
			cachedItemRenderer = ItemRenderer;
			for(int i = 0; i < items.Count; i++)
			{
				returnRenderer(items[i]);
			}
			items.Clear();
		}
		else
		{
			while(items.Count > shown)
			{
				for(int i = shown; i < items.Count; i++)
				{
					returnRenderer(items[i]);
				}

				items.RemoveRange(shown, items.Count - shown);
			}
		}

		if((!ItemRenderer.Exists()) || shown <= 0)
		{
			layout.ClearItems();
		}
		else
		{
			for(int i = items.Count; i < shown; i++)
			{
				items.Add(getRenderer());
			}

			itemsBounds.Clear();
			itemToIndex.Clear();
			// itemToIndex is rebuilt here, so IndexOfRenderer only knows renderers placed by the
			// latest rebuild.
			for (int i = 0; i < shown; i++) {
				var globalIndex = FirstIndex + i;
				var renderer = items[i];
				renderer.Data = Model[globalIndex];
				renderer.Selected = Selected.Contains(renderer.Data);
				renderer.Index = globalIndex;

				itemToIndex.Add(renderer, globalIndex);

				MonoBounds item = renderer.gameObject.GetComponent<MonoBounds> ();
				if (item == null)
					itemsBounds.Add (new Bounds (Vector3.zero, Vector3.zero));
				else
					itemsBounds.Add (item.Bounds);
			}

			layout.SetItems(itemsBounds);
			for(int i = 0; i < shown; i++)
			{
				// Entry i of the layout transforms positions renderer i, matching the order the
				// bounds were added.
				layout.Transforms[i].ApplyToTransform(items[i].transform);
			}
		}

		// Reapplying visibility makes newly created renderers follow an earlier Show(false).
		updateVisibility();
	}

	protected virtual void returnRenderer(IHydraItemRenderer renderer)
	{
		if(renderer.Exists())
		{
			Destroy (renderer.gameObject);
		}
	}
	
	protected virtual IHydraItemRenderer getRenderer()
	{
		return GameObjectUtil.Instantiate(ItemRenderer.gameObject, transform).GetComponent<IHydraItemRenderer>();
	}

	public int IndexOfRenderer(IHydraItemRenderer renderer)
	{
		var index = -1;
		if(renderer != null)
		{
			// null, and renderers not placed in the last rebuild, give -1.
			if(!itemToIndex.TryGetValue(renderer, out index))
			{
				index = -1;
			}
		}
		return index;
	}
}
