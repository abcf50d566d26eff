using System.Collections.Generic;

using hydra.enums;

namespace cardinal.data
{
	public static class ColorsExtensions
	{
		/// <summary>
		/// The colours in the fixed colour order, without duplicates (see ColorComparer.Sorted).
		/// </summary>
		public static IEnumerable<Colors> Sorted(this IEnumerable<Colors> colors)
		{
			return ColorComparer.Sorted(colors);
		}
	}
}
