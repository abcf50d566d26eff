using JsonFx.Json;

namespace cardinal.src.profile.data
{
	/// <summary>
	/// A profile's arena results, as received in JSON; the tiers are ArenaTiers values.
	/// </summary>
	public class ArenaStats
	{
		[JsonName("lifetimeWins")]
		public uint LifetimeWins;
		[JsonName("pveTier")]
		public uint PveTier;
		[JsonName("pvpTier")]
		public uint PvpTier;
		[JsonName("yearlyBest")]
		public uint YearlyBest;
	}
}
