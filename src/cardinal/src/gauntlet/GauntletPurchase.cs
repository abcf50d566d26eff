/*
 * Data for a gauntlet purchase: the tournament definition, the currency type as an int, and the
 * deck.
 */
using solnerex.core.deck;
using solnerex.core.asynctournament;

namespace cardinal.src.gauntlet
{
	public struct GauntletPurchase
	{
		public AsyncTournamentDefinition TourneyDef;
		public int CurrencyType;
		public DeckID Deck;
	}
}
