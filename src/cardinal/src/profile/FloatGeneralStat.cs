/*
 * A general stat whose value is a floating-point number.
 */
using JsonFx.Json;

namespace cardinal.src.profile
{
	public class FloatGeneralStat : GeneralStat
	{
		[JsonName("value")]
		public float Value;
	}
}
