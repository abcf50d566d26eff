/*
 * Keeps one hint indicator instance per visible card, choosing the prefab from HintRepository, and
 * is driven on each render update by the selection control's hinting model. updateCards first
 * rebuilds the per-frame sets (selected, selectable minus board zones, newly selected) and updates
 * the dragged card. Then removeStale destroys indicators whose card left, stopped being hintable,
 * lost its hint or now needs a different prefab. Last, createCurrent creates missing indicators
 * and refreshes their position and model data. The renderers dictionary maps each card's data to
 * its prefab and instance and is shared by both passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;

using solnerex.core.match;
using solnerex.core.match.data;
using cardinal.renderer.configData;

using hydra.enums;
using hydra.match;
using solnerex.core.match.selection.messages;

namespace cardinal.match.selection
{
[RequireComponent(typeof(HintRepository))]
public class HybridHinter : RenderRequester
{
	private HintRepository repository;
	private HydraSelectionControl selection;
	private HintingModel oldHintingModel;
	
	private readonly HashSet<solnerex.core.match.EntityID> available = new HashSet<EntityID>();
	private readonly HashSet<solnerex.core.match.EntityID> previous = new HashSet<EntityID>();
	/// <summary>
	/// Only scratch storage within updateCards: filled with last frame's selection before previous
	/// is refilled, used to find newly selected entities, then cleared.
	/// </summary>
	private readonly HashSet<solnerex.core.match.EntityID> previousLastFrame = new HashSet<EntityID>();
	private readonly HashSet<solnerex.core.match.EntityID> newSelected = new HashSet<EntityID>();
	/// <summary>
	/// Board zones that never get hints; stays empty until populateExemptEntities runs.
	/// </summary>
	private readonly HashSet<solnerex.core.match.EntityID> exempt = new HashSet<EntityID>();
	
	private EntityID draggedCardID;
	
	private readonly Dictionary<DataComposition, HintRendererInfo> renderers = new Dictionary<DataComposition, HintRendererInfo>();
	private readonly List<KeyValuePair<DataComposition, HintRendererInfo>> removals = new List<KeyValuePair<DataComposition, HintRendererInfo>>();
	
	public struct HintRendererInfo
	{
		public readonly CardHintIndicator Prefab;
		public readonly CardHintIndicator Instance;
		public HintRendererInfo(CardHintIndicator instance, CardHintIndicator prefab) { Prefab = prefab; Instance = instance; }
	}
	
	EntityID emptyID = new EntityID(Guid.Empty);
	
	protected override void start()
	{
		this.selection = Finder.FindOrThrow<HydraSelectionControl>();
		oldHintingModel = this.selection.Indicators;
		repository = GetComponent<HintRepository>();
		
		StartCoroutine(populateExemptEntities(EntitiesProvider.Find()));
	}
	
	/// <summary>
	/// Waits a frame at a time until the provider is initialized, since the entity tree is read
	/// only after that.
	/// </summary>
	private IEnumerator populateExemptEntities(EntitiesProvider provider)
	{
		while(!provider.Initialized)	
		{	
			yield return null;
		}
		HydraEntities entities = (HydraEntities)provider.Entities;
		exempt.Add(entities.PlaymatLane1.EntityID);
		exempt.Add(entities.PlaymatLane2.EntityID);
		exempt.Add(entities.Playmat.EntityID);
		exempt.Add(entities.Player1.LeftSupportArea.EntityID);
		exempt.Add(entities.Player1.RightSupportArea.EntityID);
		exempt.Add(entities.Player1.Lane1.EntityID);
		exempt.Add(entities.Player1.Lane2.EntityID);
		exempt.Add(entities.Player1.Ring.EntityID);
		exempt.Add(entities.Player2.LeftSupportArea.EntityID);
		exempt.Add(entities.Player2.RightSupportArea.EntityID);
		exempt.Add(entities.Player2.Lane1.EntityID);
		exempt.Add(entities.Player2.Lane2.EntityID);
		exempt.Add(entities.Player2.Ring.EntityID);
		exempt.Add(entities.Player1.SpellArea.EntityID);
	}
	
	public override int Layer { get { return 10; } }
	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		// previous still holds last frame's selection here, so it is copied before being cleared.
		// E.g. last frame {A}, now {A,B}: newSelected becomes {B}.
		ListUtil.NonAllocatingUnionWith(previousLastFrame, previous);
		
		// query Selected
		previous.Clear();
		
		// selectable
		available.Clear();
		
		// temp.
		newSelected.Clear();
		
		// query the model, only get the data we need.
		ListUtil.NonAllocatingUnionWith(previous, oldHintingModel.Selected);
		
		ListUtil.NonAllocatingUnionWith(available, oldHintingModel.Selectable);
		ListUtil.NonAllocatingExceptWith(available, exempt);
		
		ListUtil.NonAllocatingUnionWith(newSelected, previous);
		ListUtil.NonAllocatingExceptWith(newSelected, previousLastFrame);
		
		previousLastFrame.Clear();
		
		EntityComponent overEntity = selection.GetMouseEntity();
		updateDraggingState(overEntity);
		
		// Stale removal runs before creation, so an indicator whose prefab changed is destroyed
		// and rebuilt in the same frame.
		removeStale(cards, overEntity);
		createCurrent(cards, overEntity);
	}
	
	private void updateDraggingState(EntityComponent overEntity)
	{
		// Reset every frame, so a card counts as dragged only while the current drag is over a
		// selectable entity.
		draggedCardID = emptyID;
		
		if(selection.DragMode == ClickAndDragAnimator.DragMode.Card)
		{
			// add the selected entity to the Selectable entity
			if(overEntity != null && oldHintingModel.Selectable.Contains(overEntity.EntityID))
			{
				// The dragged card is added after exempt filtering, and the hover test reads the
				// model's Selectable set directly.
				available.Add(selection.DraggedCard.EntityID);
				draggedCardID = selection.DraggedCard.EntityID;
			}
		}
	}
	
	private void removeStale(IDictionary<DataComposition, VisibilityConfiguration> cards, EntityComponent overEntity)
	{
		foreach(KeyValuePair<DataComposition, HintRendererInfo> pair in renderers)
		{
			DataComposition data  = pair.Key;
			HintRendererInfo renderer = pair.Value;
			EntityID entity = data.GetOne<EntityComponent>().EntityID;
			
			MatchHint hint = hintFor(entity);
			TargetStrength strength = oldHintingModel.HintStrength(entity);
			
			VisibilityConfiguration config;
			// A changed prefab choice, such as hover switching Default to DefaultOver, also counts
			// as stale.
			if(cards.TryGetValue(data, out config) == false || config.Show == false || config.GetOne<HintConfig>().Hintable == false || hint == MatchHint.NONE || 
			  renderer.Prefab != getPrefabForData(data, config, overEntity, hint, strength))
			{
				removals.Add(pair);
			}
		}
		
		// Removals are collected first because a Dictionary cannot be changed while it is being
		// enumerated.
		for(int i=0; i < removals.Count; i++)
		{
			renderers.Remove(removals[i].Key);
			KeyValuePair<DataComposition, HintRendererInfo> info = removals[i];
			HintRendererInfo r = info.Value;
			// Entries whose prefab was null hold no instance, so only real instances are
			// destroyed.
			if (r.Instance != null)
				UnityEngine.Object.Destroy(removals[i].Value.Instance.gameObject);
		}
		
		removals.Clear();
	}
	
	private void createCurrent(IDictionary<DataComposition, VisibilityConfiguration> cards, EntityComponent overCard)
	{
        foreach (KeyValuePair<DataComposition, VisibilityConfiguration> entity in cards as Dictionary<DataComposition, VisibilityConfiguration>)
        {
            DataComposition data = entity.Key;
            VisibilityConfiguration config = entity.Value;
			EntityComponent eC;
			entity.Key.TryGetOne(out eC);
			if (eC == null)
                continue;
			
			if (config.Show == false || config.GetOne<HintConfig>().Hintable == false)
                continue;
			
			EntityID idM = eC.EntityID;
			
			MatchHint hintType = hintFor(idM);
			TargetStrength hintStrength = oldHintingModel.HintStrength(idM);
		
			if(hintType == MatchHint.NONE)
                continue;
			
            HintRendererInfo info;
            if (renderers.TryGetValue(data, out info) == false)
            {
                info = createRenderer(data, config, overCard, hintType, hintStrength);
            }
 			else if (info.Instance == null && !ReferenceEquals(info.Instance, null))
			{
                // Unity's overloaded null check is true for a destroyed object while
                // ReferenceEquals is not, so this branch catches an indicator destroyed outside
                // this class and recreates it.
                Debug.LogWarning("A renderer that was being managed by Hinter, was destroyed by something else. Did you destroy a renderer's parent?");
                info = createRenderer(data, config, overCard, hintType, hintStrength);
			}
			
			if(info.Instance != null) {
				positionRenderer(config, info.Instance);
				// The model is refreshed every frame so an existing indicator follows hint type
				// and strength changes that keep the same prefab.
				info.Instance.Model.HintType = hintType;
				info.Instance.Model.HintStrength = hintStrength;
				info.Instance.Model.Entity = data.GetOne<EntityComponent>();
			}
        }
	}
	
	private HintRendererInfo createRenderer(DataComposition data, VisibilityConfiguration config, EntityComponent overCard, MatchHint hint, TargetStrength strength)
	{
		// Only cards that became selected this frame start with isSelected true.
		bool isSelected = false;
		if(newSelected.Count > 0)
		{
			EntityComponent entity = data.GetOne<EntityComponent>();
			isSelected = newSelected.Contains(entity.EntityID);
		}

		// get the actual prefab
		CardHintIndicator prefab = getPrefabForData(data, config, overCard, hint, strength);
		CardHintIndicator instance = (prefab == null) ? null : prefab.Instantiate(transform);
			
		if(instance != null) {
			// set up the model
			instance.Model = new MatchHintData(isSelected);
		}
		
		HintRendererInfo info = new HintRendererInfo(instance, prefab);
		// The entry is stored even when the prefab was null, so such cards are not re-queried
		// until removeStale drops them.
		renderers[data] = info;
		return info;
	}
	
	private void positionRenderer(VisibilityConfiguration config, CardHintIndicator instance)
	{
		config.Transform.ApplyToTransform(instance.transform);
	}
	
	private CardHintIndicator getPrefabForData(DataComposition data, VisibilityConfiguration config, EntityComponent overCard, MatchHint hint, TargetStrength strength)
	{	
		// Whether a card is being dragged is passed as selectionHasSource.
		CardHintIndicator prefab = repository.GetSelectableHint(data, config, overCard, hint, strength, selection.DraggedCard != null);
		return prefab;
	}
	
	private MatchHint hintFor(EntityID entity)
	{
		MatchHint res = MatchHint.NONE;
		
		// Priority: the dragged card is Droppable, then selected gives Unselect, then selectable
		// gives Select; e.g. an entity both selected and selectable gets Unselect.
		if(entity == draggedCardID) 	{ res = MatchHint.Droppable; }
		else if(previous.Contains(entity)) 	{ res = MatchHint.Unselect; }
		else if(available.Contains(entity)) { res = MatchHint.Select; }
		
		return res;
	}
	
}
}
