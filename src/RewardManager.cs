/*
 * Defines two ArchetypeGranted subclasses, for cards and packs, that only forward an archetype and
 * quantity to the base constructor.
 */
using solnerex.core;
using solnerex.core.archetypes;

public class CardsGranted : ArchetypeGranted
{
	//------------------------------------------------------------------------/
	// Constructor
	//------------------------------------------------------------------------/

	public CardsGranted(ArchetypeComponent archetype,
	                    int quantity = 1)
		: base(archetype, quantity)
	{
	}
}

/// <summary>
/// Unlike CardsGranted, whose quantity defaults to 1, callers must always pass a pack quantity.
/// </summary>
public class PacksGranted : ArchetypeGranted
{
	//------------------------------------------------------------------------/
	// Constructor
	//------------------------------------------------------------------------/

	public PacksGranted(ArchetypeComponent archetype,
	                    int quantity)
		: base(archetype, quantity)
	{
	}
}
