/*
 * Platform interface kinds as single bits: DESKTOP is 1 and PHONE is 2.
 */
namespace cardinal.src.platform
{
	public enum Interfaces
	{
		DESKTOP = 1 << 0,
		PHONE = 1 << 1
	}
}
