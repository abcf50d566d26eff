/*
 * Ownership counts for one card archetype, read from JSON, exposed as a renderable card keyed by
 * the archetype's Guid.
 */
namespace solnerex.core.collection
{
	using System;
	using solnerex.core.attributes;
	using solnerex.core.archetypes;
	using JsonFx.Json;

	public class CollectionCount : IRenderableCard
	{
		[JsonName("archetypeID")]
		public ArchetypeID archetypeID;

		[JsonName("tradable")]
		public int tradable;

		[JsonName("nontradable")]
		public int nontradable;

		public int GetTotalOwned()
		{
			// For example, 2 tradable and 3 nontradable copies give 5.
			return this.tradable + this.nontradable;
		}

		public Guid Guid
		{
			get
			{
				// The Guid comes from an explicit cast of archetypeID.
				return (Guid)this.archetypeID;
			}
		}

		public ReadOnlyAttributes Attributes
		{
			get
			{
				// A count carries no attributes, so this always returns null.
				return null;
			}
		}
	}
}
