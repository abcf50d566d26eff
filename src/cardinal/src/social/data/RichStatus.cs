/*
 * Rich presence statuses. LoggingIn is -1 and NONE is 0, so a default value is NONE. The remaining
 * members run from 1 to 29 with no gaps. Every member has an explicit number, so the values do not
 * depend on the order in which the members are declared.
 */
namespace cardinal.src.social.data
{
	public enum RichStatus
	{
		LoggingIn = -1,

		NONE = 0,

		IntroLocked = 1,
		InMatch = 2,
		InQueue = 3,
		InStore = 4,
		Battling = 5,
		BattlingInSoloArena = 6,
		BattlingInVersusArena = 7,
		DraftingASoloArenaDeck = 8,
		DraftingAVersusArenaDeck = 9,
		Practicing = 10,
		Online = 11,
		Rewards = 12,
		WatchingMovie = 13,
		ObservingAPracticeMatch = 14,
		ObservingABattle = 15,
		ObservingABattleInSoloArena = 16,
		ObservingABattleInVersusArena = 17,
		PrivateBattlingInVersusArena = 18,
		PrivateBattlingInSoloArena = 19,
		PrivateBattling = 20,
		PrivateInMatch = 21,
		PrivatePractice = 22,
		BattlingInGauntlet = 23,
		ObservingABattleInGauntlet = 24,
		PrivateBattlingInGauntlet = 25,
		ObservingAMatch = 26,
		BattlingInAStoryMatch = 27,
		ObservingAStoryMatch = 28,
		PrivateBattlingInAStoryMatch = 29
	}
}
