using System.Collections.Generic;
using hydra.enums;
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
		[JsonName("percentByRarity")]
		public Dictionary<Rarities, float> PercentByRarity;
	}
}
