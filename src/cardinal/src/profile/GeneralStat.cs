using JsonFx.Json;
using solnerex.core.localization;

namespace cardinal.src.profile
{
	/// <summary>
	/// One entry of a profile's general stats, as received in JSON; the kinds (int, float, string)
	/// derive from it and each carries its own value.
	/// </summary>
	public abstract class GeneralStat
	{
		[JsonName("name")]
		public LocalizedString Name;
	}
}
