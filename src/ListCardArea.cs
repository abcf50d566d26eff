/*
 * Places a versioned list of cards into the slots of a sibling LayoutArea and writes each card's
 * render configuration: parent, global transform, visibility and display mode. Each update first
 * resizes the layout items to the shown count when the list version or the dirty flag has changed.
 * It then maps cards to slots starting from ItemOffset. start must run first, since it fetches the
 * LayoutArea and measures the sample card bounds that every slot uses.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.match.render;
using cardinal.renderer.configData;
using solnerex.core.data.composition;
using solnerex.core.layout;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using zen.match.renderer;

[RequireComponent(typeof(LayoutArea))]
public class ListCardArea : MatchCardsRequester
{
	private IVersionedList<EntityComponent> _Cards;
	[SerializeField]
	private MatchCardLayer _layer = MatchCardLayer.PlayAreas;

	private LayoutArea layoutArea;
	private Bounds cardBounds;

	[SerializeField]
	private int maxItems = -1;

	private int _Offset = 0;
	private readonly List<Bounds> items = new List<Bounds>();
	private ReadOnlyCollection<Bounds> _Items;
	private bool dirty = false;
	private ulong cardsVersion = 0;
	
	protected MatchCardLayer layer { get { return _layer; } }
	public override int Layer { get { return (int)_layer; } }
	
	public virtual IVersionedList<EntityComponent> Cards
	{
		get { return _Cards; }
		set
		{
			// Resetting cardsVersion and marking dirty makes the next layout pass rebuild for the
			// new list. The offset is reset as well.
			if( _Cards != value )
			{
				cardsVersion = 0;
				_Cards = value;
				_Offset = 0;
				markDirty();
			}
		}
	}

	public int ItemOffset
	{
		get { return _Offset; }
		set
		{
			if (Cards != null)
			{
				// Keeps the offset within the list's indices, so 7 on a 5-card list becomes 4.
				// With no list set, the value is ignored.
				value = Mathf.Clamp(value, 0, Cards.Count - 1);
				if (_Offset != value)
				{
					_Offset = value;
					markDirty();
				}
			}
		}
	}

	public int ItemsShown { get { return itemsShown; } }

	private int itemsShown
	{
		get
		{
			int shownItems;
			// A negative maxItems shows the whole list whatever the offset. Otherwise the count is
			// what remains after the offset, capped, so 10 cards with offset 7 and maxItems 5 show
			// 3.
			if (maxItems < 0)
				shownItems = Cards.Count;
			else
				shownItems = Mathf.Min((Cards.Count - ItemOffset), maxItems); 
			return shownItems;
		}
	}

	public Bounds CardBounds
	{
		get { return cardBounds; }
	}

	public ReadOnlyCollection<Bounds> Items
	{
		get
		{
			if( _Items == null )
			{
				// The wrapper is a live view over items, so it reflects later resizes without
				// being rebuilt.
				_Items = new ReadOnlyCollection<Bounds>( items );
			}

			return _Items;
		}
	}

	protected override void start()
	{
		base.start();

		layoutArea = GetComponent<LayoutArea>();
		var card = SampleUtil.GetFauxCard(displayMode, transform);
		cardBounds = manager.PrefabProvider.GetBoundsForData( card.Key, card.Value );
	}

	protected override void updateCards( IDictionary<DataComposition, VisibilityConfiguration> cards )
	{
		if( gameObject.activeInHierarchy && Cards != null )
		{
			updateLayoutItems();
			if( itemsShown > 0 )
			{
				for( var i = 0; i < Cards.Count; i++ )
				{
					var card = Cards[ i ];
					bool isshown;
					// Slot indices are relative to the window. With offset 2 and 3 shown, card 1
					// takes slot 0 hidden, cards 2 to 4 take slots 0 to 2, and card 5 takes slot 2
					// hidden.
					var layoutIndex = i - ItemOffset;
					if( layoutIndex < 0 )
					{
						layoutIndex = 0;
						isshown = false;
					}
					else if( layoutIndex < itemsShown )
					{
						// Cards inside the window still follow the requester's showCards flag.
						isshown = showCards;
					}
					else
					{
						layoutIndex = itemsShown - 1;
						isshown = false;
					}
					var local = mutateTransform( card.Composition, layoutArea.Transforms[ layoutIndex ] );
					var global = local.ToGlobal( transform );

					var config = getConfig( cards, card );
					config.GetOne<HierarchyData>().Parent = transform;
					config.Transform = global;
					config.Show = isshown;
					config.GetOne<ModeData>().Mode = displayMode;
				}
			}
		}
	}

	protected virtual LocalTransform mutateTransform( DataComposition card, LocalTransform t )
	{
		return t;
	}

	private void markDirty()
	{
		dirty = true;
	}

	private void updateLayoutItems()
	{
		if( Cards != null )
			if( cardsVersion != Cards.Version || dirty )
			{
				cardsVersion = Cards.Version;
				dirty = false;

				// Every layout item is a copy of the one sample card bounds, so only their count
				// changes.
				if( items.Count > itemsShown )
				{
					items.RemoveRange( itemsShown, items.Count - itemsShown );
				}
				else
					while ( items.Count < itemsShown )
					{
						items.Add( cardBounds );
					}

				layoutArea.SetItems( items );
			}
	}
}
