/*
 * Holds a featured card ID and a list of deck card IDs, and resolves them into archetype data the
 * first time either property is read. One resolution fills both the featured card and a sorted,
 * read-only list of card stacks that leaves out the featured card.
 */
using System.Collections.Generic;
using cardinal.src.deck;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.ids;
using hydra.deckeditor;

public class SpecialOfferDeckData : DataComponent {
	ArchetypeComponent featuredCard;
	ReadOnlyList<ArchetypeStack> _cardStacks;
	ArchetypeID featuredCardID;
	ArchetypeID[] deckCardIDs;

	public SpecialOfferDeckData(ArchetypeID featuredCardID, ArchetypeID[] deckCardIDs){
		this.featuredCardID = featuredCardID;
		this.deckCardIDs = deckCardIDs;
	}

	public ArchetypeComponent FeaturedCard {
		get {
			if (featuredCard == null) {
				findArchetypeComponents ();
			}
			return featuredCard;
		}
	}

	public ReadOnlyList<ArchetypeStack> CardStacks {
		get {
			if (_cardStacks == null) {
				findArchetypeComponents ();
			}
			return _cardStacks;
		}

	}


	private void findArchetypeComponents() {
		Archetypes archFinder = Finder.FindOrThrow<Archetypes> ();
		// While archetypes are not yet initialized, both fields stay null and each property
		// returns null; a later read tries again.
		if (!archFinder.Initialized) {
			return;
		}
		featuredCard = (archFinder.All [featuredCardID]);
		MutableArchetypeStacks cardStacks = new MutableArchetypeStacks (archFinder, ArchetypeSourceData.Sources.Deck, false);
		for (int a = 0; a < deckCardIDs.Length; ++a) {
			if (deckCardIDs [a] != featuredCardID) { //No feature cards in deck
				// Each occurrence adds one to its stack, so an ID listed three times gives one
				// stack with a count of three.
				cardStacks.AddToCount (deckCardIDs [a], 1);
			}
		}
		List<ArchetypeStack> sortedCardStacks = new List<ArchetypeStack> (cardStacks.Stacks);
		// DeckComparer compares stacks by their archetypes through DeckEditorUtil.DeckSort.
		sortedCardStacks.Sort(new DeckComparer());
		_cardStacks = new ReadOnlyList<ArchetypeStack> (sortedCardStacks);
	}

}
