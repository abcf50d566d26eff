using JsonFx.Json;

namespace cardinal.src.profile.data
{
	/// <summary>
	/// A profile's collection progress, as received in JSON: the share of all cards collected, and
	/// per card set the counts by rarity.
	/// </summary>
	public class CollectionStats
	{
		[JsonName("totalPercent")]
		public float TotalPercent;
		[JsonName("sets")]
		public CollectionSetStats[] Sets;
	}
}
