/*
 * An abstract data provider that answers whether an archetype counts as new, records exceptions
 * and dismisses all; subclasses supply the behaviour.
 */
using solnerex.core.archetypes;
using solnerex.core.data.providers;
using System.Collections.Generic;

public abstract class NewArchetypes : DataProvider
{
	public abstract bool IsArchetypeNew(ArchetypeID id);
	public abstract void SaveNewExceptions(ArchetypeID newException);
	public abstract void SaveNewExceptions(IEnumerable<ArchetypeID> newExceptions);
	public abstract void DismissAll();
}
