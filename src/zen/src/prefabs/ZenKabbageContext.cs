/*
 * Defines sequence tags and tag restrictions, with each member on its own bit so that values can
 * be OR-combined into masks.
 */
namespace zen.src.prefabs
{
	public enum ZenSequenceTags
	{
		/// <summary>
		/// For example, PlacePondTile | DrawTile is 1 | 4 = 5.
		/// </summary>
		PlacePondTile = 1 << 0,
		PondTilePayout = 1 << 1,
		DrawTile = 1 << 2,
		InitialDeal = 1 << 3,
		IntroduceInitialTile = 1 << 4,
		ChangePlayer = 1 << 5,
		TradeCards = 1 << 6,
		DedicateLanterns = 1 << 7,
		SetStartingPlayer = 1 << 8,

	}

	public enum ZenTagRestrictions
	{
		Any = 1 << 0,
		Must = 1 << 1,
		Not = 1 << 2
	}
}
