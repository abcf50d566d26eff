/*
 * Exposes an archetype's deckbuilder visibility, special rarity, parent and reprint list, each
 * read from a named attribute fetched once in the constructor. The reprint list is wrapped in a
 * read-only collection that is rebuilt only when the attribute's version changes. Three flags are
 * derived from the special rarity by the same rule.
 */
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;

using hydra.attributes;
using hydra.enums;

using System;
using System.Collections.ObjectModel;

public class ArchetypeTags : DataComponent
{
	private readonly ReadOnlyAttribute<Nullable<bool>> isHidden;
	public SpecialRarities? SpecialRarity { get { return specialRarity.Value; } }
	private readonly ReadOnlyAttribute<Nullable<SpecialRarities>> specialRarity;
	private readonly ReadOnlyAttribute<ArchetypeID> parent;
	/// <summary>
	/// A missing (null) value counts as not hidden, since only an explicit true matches.
	/// </summary>
	public bool IsHidden { get { return isHidden.Value == true; } }
	public ArchetypeID Parent { get { return parent.Value; } }
	private readonly ReadOnlyAttribute<ArchetypeID[]> reprints;
	public ReadOnlyCollection<ArchetypeID> Reprints
	{
		get
		{
			// The collection is rebuilt on first access or when the attribute version has moved
			// on. A null value becomes an empty collection, so callers never get null.
			if(readonlyReprints == null || cachedReprints != reprints.Version)
			{
				cachedReprints = reprints.Version;
				readonlyReprints = new ReadOnlyCollection<ArchetypeID>(reprints.Value ?? new ArchetypeID[0]);
			}
			return readonlyReprints;
		}
	}
	private ReadOnlyCollection<ArchetypeID> readonlyReprints;
	private ulong cachedReprints;
	
	public ArchetypeTags(ReadOnlyAttributes attributes)
	{
		isHidden = attributes.GetAttribute<Nullable<bool>>(HydraAttributes.HydraHiddenFromDeckbuilder);
		specialRarity = attributes.GetAttribute<Nullable<SpecialRarities>>(HydraAttributes.SpecialRarityType);
		parent = attributes.GetAttribute<ArchetypeID>(HydraAttributes.Parent);
		reprints = attributes.GetAttribute<ArchetypeID[]>(HydraAttributes.OtherVersions);
	}

	public bool CanSoulSummon
	{
		get
		{
			// No special rarity, Basic or Monthly allow it; any other rarity returns false.
			switch (specialRarity.Value)
			{
				case null: // fall through
				case SpecialRarities.Basic: // fall through
				case SpecialRarities.Monthly:
					return true;
				default:
					return false;
			}	
		}
	}

	public bool CanSoulTrap
	{
		get
		{
			switch (specialRarity.Value)
			{
				case null: // fall through
				case SpecialRarities.Basic: // fall through
				case SpecialRarities.Monthly:
					return true;
				default:
					return false;
			}	
		}
	}

	public bool AlwaysVisibleInCollection
	{
		get
		{
			switch (specialRarity.Value)
			{
				case null: // fall through
				case SpecialRarities.Basic: // fall through
				case SpecialRarities.Monthly:
					return true;
				default:
					return false;
			}
		}
	}
}
