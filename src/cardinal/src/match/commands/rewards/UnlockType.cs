/*
 * Unlock kinds numbered 0 to 9, with UNKNOWN as 0.
 */
namespace cardinal.src.match.commands.rewards
{
	public enum UnlockType
	{
		UNKNOWN = 0,
		Landing = 1,
		Battle = 2,
		Quest = 3,
		SoloArena = 4,
		VersusArena = 5,
		Glossary = 6,
		Title = 7,
		AIAdept = 8,
		AIExpert = 9
	}
}
