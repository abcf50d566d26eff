/*
 * Deck editor modes, each a distinct bit (1, 2, 4, 8, 16), so they can be combined with bitwise
 * OR.
 */
using hydra.deckeditor;

public enum DeckEditorModes
{
	Collection = 1 << 0,
	Conquest = 1 << 1,
	Quest = 1 << 2,
	AdventureView = 1 << 3,
	Chaos = 1 << 4
}
