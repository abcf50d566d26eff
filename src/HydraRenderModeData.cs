/*
 * Chooses how a card is drawn from its type, keywords and in-play flag, and tracks whether it
 * should show as a trap. The entity is taken from the composition when the component is attached.
 * IsTrap reads that entity and may clear the trap override, and Version sums the counters of the
 * attributes and the entity so that changes in them are seen.
 */
using System;
using hydra.enums;
using hydra.match;
using hydra.attributes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;

public class HydraRenderModeData : VersionedDataComponent
{
	
	readonly ReadOnlyAttributes attributes;
	readonly ReadOnlyAttribute<Keywords[]> keywords;
	readonly ReadOnlyAttribute<CardTypes?> typeAttribute;
	readonly ReadOnlyAttribute<bool?> inPlay;
	EntityComponent entity;
	
	public HydraRenderModeData(ReadOnlyAttributes attrs)
	{
		attributes = attrs;
		keywords = attributes.GetAttribute<Keywords[]>(HydraAttributes.HydraKeywordList);
		typeAttribute = attributes.GetAttribute<CardTypes?>(HydraAttributes.HydraCardType);
		inPlay = attributes.GetAttribute<bool?>(HydraAttributes.InPlay);
	}
	
	protected override void attaching(DataComposition composition)
	{
		base.attaching(composition);
		composition.TryGetOne(out entity);
	}
	
	/// <summary>
	/// Enchantments give Edict, and a creature with the Guard keyword that is in play gives
	/// Protector. A Guard creature whose InPlay is unset gives Default, as does anything else.
	/// </summary>
	public Templates CurrentTemplate()
	{
		var template = (Templates?)null;
		
		if (typeAttribute.Value == CardTypes.Enchantment)
		{
			template = Templates.Edict;
		}
		else if (typeAttribute.Value == CardTypes.Creature && keywords.Value != null)
		{
			for (int i = 0; i < keywords.Value.Length; i++)
			{
				if (keywords.Value[i] == Keywords.Guard && typeAttribute.Value == CardTypes.Creature && inPlay.Value == true)
				{
					template = Templates.Protector;
					
					break; 
				}
			}
		}
		
		return template ?? Templates.Default;
	}
	
	/// <summary>
	/// Sets the override only while the card does not already count as a trap by itself.
	/// </summary>
	public void SetTrapOverride()
	{
		if (!IsTrap)
			trapOverride = true;
	}
	
	bool _trapOverride;
	
	bool trapOverride
	{
		get { return _trapOverride; }
		set
		{
			if (_trapOverride != value)
			{
				_trapOverride = value;
				
				markDirty();
			}
		}
	}
	
	/// <summary>
	/// A card is a trap when its entity is not yet introduced and its parent is a support area.
	/// That case clears the override, so reading this getter can change state and mark the
	/// component dirty.
	/// </summary>
	public bool IsTrap
	{
		get
		{
			var trap = entity != null && !entity.Introduced && EntityUtil.IsSupportArea(entity.Parent);
			
			if (trap)
				trapOverride = false;
			
			return trap || trapOverride;
		}
	}
	
	public enum Templates
	{
		Default,
		Protector,
		Edict
	}
	
	#region IClonable
	/// <summary>
	/// The clone shares the attribute set but starts with no entity and no trap override.
	/// </summary>
	public override DataComponent Clone()
	{
		HydraRenderModeData clone = null;
		
		clone = new HydraRenderModeData(attributes);
		
		return clone;
	}
	#endregion
	
	#region IVersionedModel
	public override ulong Version
	{
		get
		{
			return base.Version
				+ keywords.Version
				+ typeAttribute.Version
				+ inPlay.Version
				+ (entity != null ? entity.Version : 0);
		}
	}
	#endregion
};
