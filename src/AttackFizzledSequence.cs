/*
 * Registers a serial sequence under the name "AttackFizzledSequence" that adds no behavior of its
 * own and passes its id, name and commands straight to CardinalSerialSequence.
 */
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;

public class AttackFizzledSequence : CardinalSerialSequence
{
	[SequenceCommandConstructor( "AttackFizzledSequence" )]
	public AttackFizzledSequence( SequenceID id, string name, IList<Command> sequence )
		: base( id, name, sequence )
	{ }
}
