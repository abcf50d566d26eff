/*
 * Demo mode options: NONE plus two single-bit values, 2 and 4.
 */
namespace cardinal.src.demo
{
	public enum DemoModeFlavors
	{
		NONE = 0,
		PlayModesOnly = 1 << 1, // 2
		DevUnlocked = 1 << 2, // 4
	}
}
