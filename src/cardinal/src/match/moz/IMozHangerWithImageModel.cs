/*
 * Hanger model that also carries a data composition to display.
 */
using solnerex.core.data.composition;

namespace cardinal.src.match.moz
{
	internal interface IMozHangerWithImageModel : IMozHangerModel
	{
		DataComposition DisplayData { get; }
	}
}
