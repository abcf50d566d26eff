/*
 * JSON record of how many items of one rarity are collected out of a maximum.
 */
using JsonFx.Json;

namespace cardinal.src.profile
{
	public class CountByRarity
	{
		[JsonName("rarity")]
		public string rarity;

		[JsonName("collected")]
		public int collected;

		[JsonName("max")]
		public int max;

		public CountByRarity() { }
	}
}
