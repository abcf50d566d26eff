/*
 * Features that can be locked, numbered from 2 upward; a default value (0) matches no member.
 */
namespace cardinal.src.landing
{
	public enum LockableFeatures
	{
		Battle = 2,
		SoloArena = 3,
		VersusArena = 4,
		Quests = 5,
		Gauntlet = 6
	}
}
