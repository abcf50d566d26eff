/*
 * Four match outcomes. NoRecord is listed first, so it is the enum's default value.
 */
namespace solnerex.core.match
{
	public enum GameResults
	{
		NoRecord,
		Loss,
		Draw,
		Win
	}
}
