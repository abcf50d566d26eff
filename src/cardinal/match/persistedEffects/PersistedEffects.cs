using UnityEngine;
using System.Collections;
using hydra.match;
using solnerex.core.match;
using solnerex.core.data.composition;
using cardinal.match.effects;
using System.Collections.Generic;
using solnerex.core.rendererManagement.configData;
using solnerex.core.rendererManagement;



namespace cardinal.match.persistedEffects {
/// <summary>
/// Keeps effect instances attached to cards; an entry is dropped only after its instance has been
/// destroyed, so a destroy animation can finish first.
/// </summary>
public class PersistedEffects : RenderRequester
{
	private readonly List<PersistedEffectsInfo> renderers = new List<PersistedEffectsInfo>();
	private readonly List<PersistedEffectsInfo> removing = new List<PersistedEffectsInfo>();
	private readonly HashSet<PersistedEffectsInfo> signalled = new HashSet<PersistedEffectsInfo>();

    public PersistedEffect PresentedUnitHighlight;

    public class PersistedEffectsInfo
    {
    	public readonly DataComposition Entity;
    	public readonly PersistedEffect Prefab;
    	public readonly PersistedEffect Instance;
    	public PersistedEffectsInfo(DataComposition entity, PersistedEffect instance, PersistedEffect prefab)
		{
			Entity = entity;
			Prefab = prefab;
			Instance = instance;
		}
    }

	

	/// <summary>
	/// Each call makes a new instance, so adding the same prefab twice for one entity gives two
	/// entries.
	/// </summary>
	public void Add(DataComposition entity, PersistedEffect effect)
	{
		if(effect == null) { throw new System.NullReferenceException("Cannot add null effect."); }
		
		PersistedEffect inst = GameObjectUtil.Instantiate(effect, transform);
		PersistedEffectsInfo info = new PersistedEffectsInfo(entity, inst, effect);
		
		renderers.Add(info);
	}
	
	/// <summary>
	/// Only marks the first matching entry not already being removed; the instance is signalled
	/// and pruned during the next render update, not here.
	/// </summary>
	public void Remove(DataComposition entity, PersistedEffect effect)
	{
		if(effect == null) { throw new System.NullReferenceException("Cannot remove null effect."); }
		
		PersistedEffectsInfo info = null;
		foreach(PersistedEffectsInfo i in renderers)
		{
			// Matches on the prefab passed to Add, not on the instance.
			if(i.Entity == entity && i.Prefab == effect && !leaving(i))
			{
				info = i;
				break;
			}
		}
		
		if(info == null) { Debug.LogWarning("Cannot remove null info for " + effect.name); return; }
		
		removing.Add(info);
	}
	
	public override int Layer { get { return 10; } }
	protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		removeStale(cards);

		foreach(PersistedEffectsInfo info in renderers)
		{
			VisibilityConfiguration config = getConfig(cards, info.Entity);		
			if(config.Show)
			{
				config.Transform.ApplyToTransform(info.Instance.transform);
			}
		}
	}

	/// <summary>
	/// Runs before positioning so entries for entities no longer in the card set stop being moved.
	/// </summary>
	private void removeStale(IDictionary<DataComposition, VisibilityConfiguration> cards)
	{
		// search through the renderers checking to see if the entity is still alive
		// if it isn't then add it to the removal list
		foreach(PersistedEffectsInfo info in renderers)
		{
			if(!cards.ContainsKey(info.Entity) && !leaving(info))
			{
				// Remove only adds to the removing list, so the renderers list is not modified
				// while it is being iterated.
				Remove(info.Entity, info.Prefab);
			}
		}
		
		// any renderers on the remove list need to know that they're about to get destroyed.
		// that way they can destroy their children, if they need to
		foreach(PersistedEffectsInfo info in removing)
		{
			signalled.Add(info);
			info.Instance.SignalDestroy();
		}
		removing.Clear();
		
		// Entries stay in the list until Unity reports the instance destroyed, which may take
		// several frames if SignalDestroy animates first.
		renderers.RemoveAll(destroyed);
		signalled.RemoveWhere(destroyed);
	}
	/// <summary>
	/// True once the entry is marked for removal or already signalled to destroy itself.
	/// </summary>
	private bool leaving(PersistedEffectsInfo info)
	{
		return signalled.Contains(info) || removing.Contains(info);
	}
	private bool destroyed(PersistedEffectsInfo info)
	{
		return info.Instance == null;
	}
}
}
