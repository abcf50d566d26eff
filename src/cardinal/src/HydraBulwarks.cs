/*
 * String keys for switchable features, grouped as currency, friend challenges, social and chat,
 * draft, gauntlet and story modes, and match types. The values do not follow one naming pattern. A
 * constant's name does not always match its value; for example, SoloArena holds "DraftPvE" and
 * VersusArena holds "DraftPvP".
 */
using solnerex.core.archetypes;
using solnerex.core.wargServer;

namespace cardinal.src
{
	public static class HydraBulwarks
	{
		public const string VirutalCurrency = "virtualcurrencyfeature";
		public const string RMT = "realcurrencyfeature";

		public const string FriendChallenges = "Matchfriendfeature";

		public const string Social = "socialfeature";
		public const string Chat = "chatfeature";

		public const string SoloArena = "DraftPvE";
		public const string VersusArena = "DraftPvP";
		public const string ChaosArena = "draftchaos";
		public const string Gauntlet = "gauntlet";
		public const string StorySelect = "StorySelect";

		public const string MatchCasualPVP = "matchcasualpvpfeature";
		public const string MatchRankedPVP = "matchrankedpvpfeature";
		public const string MatchPVP = "matchpvpfeature";
		public const string MatchPVE = "matchpvefeature";
	}
}
