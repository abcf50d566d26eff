/*
 * Contract for a deck editor model: it checks whether a card is available, moves cards into or out
 * of the deck, reports whether a stack can be dragged, and raises paging and soul trap signals.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor;

public interface IDeckEditorModel
{
	DataComposition Composition { get; }

	bool IsCardAvailable(ArchetypeID card);

	bool MoveToDeck(ArchetypeID card);

	bool MoveFromDeck(ArchetypeID card);

	bool CardIsDraggable(ArchetypeStack stack);

	void SignalCollectionPaged();

	void SignalSoulTrap();
}
