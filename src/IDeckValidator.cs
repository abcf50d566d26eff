/*
 * Contract for deck rules: per-card add and remove checks and a save check, each reporting a
 * localized failure reason, plus queries for the minimum count and the color maximum.
 */
using solnerex.core.archetypes;
using solnerex.core.localization;

public interface IDeckValidator
{
	bool CardMaxInDeck(ArchetypeComponent archetype);

	bool IsAddValid(ArchetypeComponent archetype, out LocalizedString failure);

	bool IsRemoveValid(ArchetypeComponent archetype, out LocalizedString failure);

	bool IsSaveValid(out LocalizedString failure);

	bool DeckMeetsMinimumCount();

	int DeckCountMinimum();

	int DeckColorMaximum();
}
