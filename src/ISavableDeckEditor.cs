/*
 * Extends the deck editor model with saving: it serializes the deck and exposes the deck ID, a
 * save flag, the total card count and reprint counts.
 */
using cardinal.src.cardsScreen.data;
using solnerex.core.deck;

public interface ISavableDeckEditor : IDeckEditorModel
{
	SerializableDeck AsSerializableDeck();

	DeckID DeckID { get; }

	bool CanSave { get; }

	int TotalDeckCount { get; }

	ReprintCounts DeckReprintCounts { get; }
}
