/*
 * Deck-editor model for a tournament deck. It loads the selected deck's "GeneralPile" cards into
 * mutable deck stacks and builds collection stacks from the player's collection. The data
 * composition handed to the editor wraps views (counts by cost, type and color, total, mana curve,
 * card lists) that all read the same deck stacks. Changing those stacks through MoveToDeck or Load
 * therefore feeds every view. Owned cards can be added, but MoveFromDeck never removes any.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.asynctournament;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.deck;
using solnerex.core.ids;

using hydra.deckeditor;
using hydra.deckeditor.data;
using hydra.enums;

using cardinal.src.cardsScreen.data;

using System;
using System.Collections.Generic;

namespace cardinal.src.gauntlet {
	public class GauntletDeckModel : IDeckEditorModel {
		private readonly AsyncTournamentsProvider provider;
		private readonly DataComposition model;
		private readonly MutableArchetypeStacks deckStacks;
		private readonly DeckSource deck;
		private readonly ArchetypeStacks collectionStacks;
		private readonly CollectionSource collectionSource;
		public readonly DeckTotalCount DeckTotalCount;
		private readonly SerializableDeck selectedDeck;

		private const int COLLAPSED_VIEW_MAX = 4;
		public bool InputLocked;

		public GauntletDeckModel(AsyncTournamentsProvider provider, Archetypes archetypes, AsyncTournamentDefinition tournamentDef, SerializableDeck selectedDeck) {
			this.provider = provider;
			this.selectedDeck = selectedDeck;

			deckStacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Deck, false);
			deck = new DeckSource(deckStacks);

			var collection = DataProvider.Get<Collection>();
			var soulMode = new SoulMode();

			collectionStacks = new CollectionStacks(archetypes, collection, soulMode, new PremiumMode(soulMode));
			collectionSource = new CollectionSource(collectionStacks);

			var deckCountsByCost = new DeckCountsByCost(deckStacks);

			DeckTotalCount = new DeckTotalCount(deckStacks);

			model = new DataComposition(
				new DeckDragState(),
				deckCountsByCost,
				DeckTotalCount,
				new DeckCards(deck, false),
				new CollectionCards(collectionSource, DeckEditList.ItemState.Card),
				new DeleteDeckData(false),
				new DeckCountsByType(deckStacks),
				new DeckCountsByColor(deckStacks),
				new ManaCurveData(deckCountsByCost),
				new DeckDoneData(null)
			);

			// Load runs after the composition is built and fills the deck stacks that every view
			// wraps.
			Load();
		}

		public bool IsCardAvailable(ArchetypeID card) {
			int numCardsAvailable;

			// TryGetValue leaves the count at zero for a card missing from the collection, so such
			// a card reports unavailable.
			collectionStacks.Counts.TryGetValue(card, out numCardsAvailable);

			return numCardsAvailable > 0;
		}

		public int PicksRemaining {
			get { return -1; }
		}

		public bool MoveToDeck(ArchetypeID card) {
			var result = false;
			int numCardsAvailable;

			// Only the collection count is checked. It is not decremented, so an owned card can be
			// added any number of times.
			collectionStacks.Counts.TryGetValue(card, out numCardsAvailable);

			if(numCardsAvailable > 0) {
				result = true;
				deckStacks.AddToCount(card, 1);

				// Marks the card as changed in the deck source after its count grows by one.
				deck.SetAsModified(card);
				}

			return result;
		}

		public bool CardIsDraggable(ArchetypeStack stack) {
			return collectionStacks.Stacks.Contains(stack) || deckStacks.Stacks.Contains(stack);
		}

		public void Load() {
			var loadThese = new List<ArchetypeID>();

			foreach(var v in selectedDeck.Piles["GeneralPile"]) {
				loadThese.Add(v);
			}

			// Duplicate IDs accumulate: an ID listed three times in the pile ends with a count of
			// three.
			loadStacks(deckStacks, loadThese);
		}

		public void Clear() {
		}

		private void loadStacks(MutableArchetypeStacks stacks, IEnumerable<ArchetypeID> ids) {
			// Clearing first makes each load a full replacement rather than an addition to the
			// current deck.
			stacks.Clear();

			if(ids != null) {
				foreach(var id in ids) {
					stacks.AddToCount(id, 1);
				}
			}
		}

		public bool MoveFromDeck(ArchetypeID card) {
			return false;
		}

		public DataComposition Composition {
			get { return model; }
		}

		public CollectionSource Collection {
			get { return collectionSource; }
		}

		void IDeckEditorModel.SignalCollectionPaged() {
		}

		void IDeckEditorModel.SignalSoulTrap() {
		}
	}
}
