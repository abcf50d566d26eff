/*
 * Profile dialog tabs numbered 0 to 3, with Unknown last.
 */
namespace cardinal.src.profile.dialog
{
	public enum ProfileTab
	{
		Titles = 0,
		GeneralStats = 1,
		MatchHistory = 2,
		Unknown = 3
	}
}
