/*
 * Holds the gauntlet purchase the player has opened (tournament, currency and deck) until Clear is
 * called or the session disconnects, which also clears it.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.deck;
using solnerex.core.session;


using UnityEngine;

namespace cardinal.src.gauntlet {
	public class GauntletModel : MonoBehaviour {
		/// <summary>
		/// Null whenever no purchase is open; OpenToPurchase replaces any earlier value.
		/// </summary>
		public GauntletPurchase? PurchaseInProgress {
			get;
			private set;
		}

		private void Start() {
			var session = Finder.FindOrThrow<SessionProvider>();

			session.AddListener<SessionProvider.Disconnected>(disconnected);
		}

		private void disconnected() {
			Clear();
		}

		public void Clear() {
			PurchaseInProgress = null;
		}

		public void OpenToPurchase(AsyncTournamentDefinition tDef, int currency, DeckID deck) {
			PurchaseInProgress = new GauntletPurchase() {
				TourneyDef = tDef,
				CurrencyType = currency,
				Deck = deck
			};
		}
	}
}
