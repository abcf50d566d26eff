using solnerex.core.archetypes;
using solnerex.core.products;
using hydra.enums;
using JsonFx.Json;

namespace cardinal.src.products
{
	/// <summary>
	/// A racial perk card reward: the archetype given and the race it belongs to.
	/// </summary>
	public class RacialReward : RewardDefinition
	{
		[JsonName("rewardProductID")]
		public readonly ArchetypeID RewardProductID;

		[JsonName("race")]
		public readonly Races Race;

		public RacialReward(ArchetypeID rewardProductID, Races race)
		{
			this.RewardProductID = rewardProductID;
			this.Race = race;
		}
	}
}
