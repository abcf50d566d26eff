/*
 * Reward definition read from JSON with a premium-inclusion flag and the archetype ID it is for.
 */
using solnerex.core.archetypes;
using solnerex.core.products;
using JsonFx.Json;

namespace cardinal.products
{
	public class CraftingPermitReward : RewardDefinition
	{
		[JsonName("includePremium")]
		public bool IncludePremium;

		[JsonName("forID")]
		public ArchetypeID ForID;

		public CraftingPermitReward() { }
	}
}
