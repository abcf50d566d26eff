/*
 * Base for granted rewards tied to one archetype, holding that archetype and the count its
 * subclass passes in.
 */
using solnerex.core.archetypes;

public abstract class ArchetypeGranted : RewardGranted {
    public readonly ArchetypeComponent Archetype;
    public readonly int Quantity = 1;

    protected ArchetypeGranted(ArchetypeComponent archetype, int quantity) {
        Archetype = archetype;
        Quantity = quantity;
    }
}
