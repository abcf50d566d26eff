/*
 * Preferred side for a hanger, with DEFAULT as 0.
 */
namespace cardinal.src.ui.moz
{
	public enum HangerDirectionPreference
	{
		DEFAULT,
		Left,
		Right
	}
}
