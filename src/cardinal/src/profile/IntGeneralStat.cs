/*
 * A general stat whose value is a whole number.
 */
using JsonFx.Json;

namespace cardinal.src.profile
{
	public class IntGeneralStat : GeneralStat
	{
		[JsonName("value")]
		public int Value;
	}
}
