using JsonFx.Json;

namespace cardinal.src.profile.data
{
	/// <summary>
	/// Collection progress of one card set, as received in JSON.
	/// </summary>
	public class CollectionSetStats
	{
		[JsonName("setNum")]
		public int setNum;
		[JsonName("countByRarity")]
		public CountByRarity[] countByRarity;
	}
}
