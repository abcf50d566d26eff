/*
 * A stub provider that marks itself initialized on Start, reports no archetype as new and ignores
 * every save or dismiss call.
 */
using solnerex.core.archetypes;
using System.Collections.Generic;

public class NoopNewArchetypes : NewArchetypes
{
	private void Start()
	{
		Initialized = true;
	}

	public override bool IsArchetypeNew(ArchetypeID id)
	{
		return false;
	}

	public override void SaveNewExceptions(ArchetypeID newException)
	{
	}

	public override void SaveNewExceptions(IEnumerable<ArchetypeID> newExceptions)
	{
	}

	public override void DismissAll()
	{
	}
}
