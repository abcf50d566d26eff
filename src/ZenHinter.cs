/*
 * Keeps an animated hint over each displayed card that the current selection offers or has already
 * picked, and chooses the prefab from the card's data. Each updateCards pass first marks every
 * live hint stale. It then keeps or creates hints for cards that qualify, sets the Finished
 * animator flag on the rest and moves them into a dying set. Dying hints keep following their
 * card's transform until their object is destroyed, and are then dropped.
 */
using System;
using cardinal.renderer.configData;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using zen.data;
using zen.match;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ZenHinter : RenderRequester
{
	private Selection selection;

	public Animator defaultPrefab = null;
	public Animator lakeTilePrefab = null;
	public Animator tileInHandPrefab = null;
	public Animator tileDropPrefab = null;
	public Animator dedicationPrefab = null;
	public Animator whiteLanternPrefab = null;
	public Animator blueLanternPrefab = null;
	public Animator redLanternPrefab = null;
	public Animator greenLanternPrefab = null;
	public Animator blackLanternPrefab = null;
	public Animator orangeLanternPrefab = null;
	public Animator purpleLanternPrefab = null;
	public Animator wildLanternPrefab = null;
    
    public Animator whiteBankLanternPrefab = null;
    public Animator blueBankLanternPrefab = null;
    public Animator redBankLanternPrefab = null;
    public Animator greenBankLanternPrefab = null;
    public Animator blackBankLanternPrefab = null;
    public Animator orangeBankLanternPrefab = null;
    public Animator purpleBankLanternPrefab = null;
    public Animator wildBankLanternPrefab = null;

    public CoordinateHintRenderer coordinateHintPrefab = null;

	/// <summary>
	/// Live hints keyed by card. A card is here only while it is selectable or selected.
	/// </summary>
	private Dictionary<DataComposition, Animator> renderers = new Dictionary<DataComposition, Animator>();
	private Dictionary<DataComposition, Animator> dyingRenderers = new Dictionary<DataComposition, Animator>();

	/// <summary>
	/// Scratch sets reused by every pass. The stale set holds live keys not yet confirmed this
	/// pass, and the dead set holds dying keys whose object is gone.
	/// </summary>
	private HashSet<DataComposition> staleRenderers = new HashSet<DataComposition>();
	private HashSet<DataComposition> deadRenderers = new HashSet<DataComposition>();

	public bool disableHints = false;

	/// <summary>
	/// Live hints are checked before dying ones, so a card that came back into the selection while
	/// its old hint was finishing returns the new hint. Returns null when neither dictionary holds
	/// the card.
	/// </summary>
	public Animator GetHintFor(DataComposition card)
	{
		if (renderers.ContainsKey(card))
		{
			return renderers[card];
		}
		if (dyingRenderers.ContainsKey(card))
		{
			return dyingRenderers[card];
		}
		return null;
	}

	private Animator GetPrefabFor(DataComposition card)
	{
		NameData nameData;
		// A water tile gets the lake prefab when its parent is the board, and the in-hand prefab
		// otherwise.
		if (card.Has<WaterTileData>())
		{
			WaterTileData data = card.GetOne<WaterTileData>();
			if (EntityUtil.IsBoard(card.GetOne<EntityComponent>().Parent))
			{
				return lakeTilePrefab;
			}
			return tileInHandPrefab;
		}
		else if(card.TryGetOne<NameData>(out nameData))
		{
		    string name = nameData.Value.ID;
			if (name.Contains("dedication_pile"))
			{
				return dedicationPrefab;
			}
            EntityComponent entityComponent, possiblyBank;
            // A card whose parent entity has no parent of its own counts as lying in the bank and
            // gets the bank variant of its colour. The colour words are tested in a fixed order
            // and the first match wins.
            if (card.TryGetOne(out entityComponent) && entityComponent.Parent != null && entityComponent.Parent.TryGetOne(out possiblyBank) && possiblyBank.Parent == null)
            {
                if (name.Contains("white"))
                {
                    return whiteBankLanternPrefab;
                }
                if (name.Contains("blue"))
                {
                    return blueBankLanternPrefab;
                }
                if (name.Contains("red"))
                {
                    return redBankLanternPrefab;
                }
                if (name.Contains("green"))
                {
                    return greenBankLanternPrefab;
                }
                if (name.Contains("black"))
                {
                    return blackBankLanternPrefab;
                }
                if (name.Contains("orange"))
                {
                    return orangeBankLanternPrefab;
                }
                if (name.Contains("purple"))
                {
                    return purpleBankLanternPrefab;
                }
                if (name.Contains("rainbow"))
                {
                    return wildBankLanternPrefab;
                }
            }
            else
            {
                
                if (name.Contains("white"))
                {
                    return whiteLanternPrefab;
                }
                if (name.Contains("blue"))
                {
                    return blueLanternPrefab;
                }
                if (name.Contains("red"))
                {
                    return redLanternPrefab;
                }
                if (name.Contains("green"))
                {
                    return greenLanternPrefab;
                }
                if (name.Contains("black"))
                {
                    return blackLanternPrefab;
                }
                if (name.Contains("orange"))
                {
                    return orangeLanternPrefab;
                }
                if (name.Contains("purple"))
                {
                    return purpleLanternPrefab;
                }
                if (name.Contains("rainbow"))
                {
                    return wildLanternPrefab;
                }
            }
		}
		// Reached for names with no known colour word, and for cards that have neither water tile
		// data nor a name.
		Debug.LogError("Trying to hint something without a hint prefab");
		return defaultPrefab;
	}

	protected override void start()
	{
		base.start();
		// Selectable and Selected read this field, so they must not run before start.
		selection = Finder.FindOrThrow<Selection>();
	}

	private bool Selectable(EntityComponent entity)
	{
		IEntityListSelection entityListSelection = selection.CurrentChoice as IEntityListSelection;
		if (entityListSelection != null && entityListSelection.AvailableSelections.Contains(entity.EntityID))
		{
			return true;
		}
		return false;
	}

	private bool Selected(EntityComponent entity)
	{
		// Walks from the current choice up through its parents, so an entity picked at any earlier
		// step of a nested selection still counts as selected.
		for (ISelectionNode current = selection.CurrentChoice; current != null; current = current.Parent)
		{
			IEntityListSelection entityListSelection = current as IEntityListSelection;
			if (entityListSelection != null && entityListSelection.PreviousSelections.Contains(entity.EntityID))
			{
				return true;
			}
		}
		return false;
	}

	protected sealed override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		// Every live hint starts out stale. The loop below clears the mark for cards that still
		// qualify, and whatever remains is retired at the end.
		staleRenderers.Clear();
		staleRenderers.UnionWith(renderers.Keys);
		foreach (DataComposition current in cards.Keys)
		{
			EntityComponent entity = current.GetOne<EntityComponent>();
			VisibilityConfiguration config = getConfig(cards, current);
			bool isSelectable = Selectable(entity);
			bool isSelected = Selected(entity);
			if (isSelectable || isSelected)
			{
				if (staleRenderers.Contains(current))
				{
					staleRenderers.Remove(current);
				}
				else
				{
					// The new hint is parented under this object, and its prefab root's Animator
					// is what gets stored.
					GameObject r = Object.Instantiate<GameObject>(GetPrefabFor(current).gameObject);
					r.transform.parent = transform;
					renderers.Add(current, r.GetComponent<Animator>());
				}
				// The hint is hidden but kept when the card's HintConfig says it is not hintable
				// or when hints are disabled.
				renderers[current].gameObject.SetActive(config.GetOne<HintConfig>().Hintable && !disableHints);
				config.GetOne<VisibilityConfiguration>().Transform.ApplyToTransform(renderers[current].transform);
				if(renderers[current].gameObject.activeInHierarchy)
				{
					renderers[current].SetBool("Selected", isSelected);
				}
			}
		}
		deadRenderers.Clear();
		foreach (KeyValuePair<DataComposition, Animator> dying in dyingRenderers)
		{
			if (dying.Value != null)
			{
				getConfig(cards, dying.Key).GetOne<VisibilityConfiguration>().Transform.ApplyToTransform(dying.Value.transform);
			}
			else
			{
				// Dead keys are collected here and removed after the loop, because the dictionary
				// cannot change while it is being enumerated.
				deadRenderers.Add(dying.Key);
			}
		}
		foreach (DataComposition dead in deadRenderers)
		{
			dyingRenderers.Remove(dead);
		}
		// Hints are retired after the dying pass, so a newly finished hint first gets a transform
		// update on the next call. The indexer overwrites any older dying hint held for the same
		// card.
		foreach (DataComposition stale in staleRenderers)
		{
			renderers[stale].SetBool("Finished", true);
			dyingRenderers[stale] = renderers[stale];
			renderers.Remove(stale);
		}
	}

	public override int Layer
	{
		get
		{
			return 176;
		}
	}
}
