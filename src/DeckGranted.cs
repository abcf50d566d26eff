/*
 * Granted-deck reward for one deck archetype, with its quantity fixed at 1.
 */
using solnerex.core.archetypes;

public class DeckGranted : ArchetypeGranted {
    public DeckGranted(ArchetypeComponent archetype) : base(archetype, 1) {
    }
}
