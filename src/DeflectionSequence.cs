/*
 * A serial sequence with no behaviour of its own; DamageSequence only checks whether one is
 * present.
 */
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;

public class DeflectionSequence : CardinalSerialSequence
{
	[SequenceCommandConstructor("Deflection")]
	public DeflectionSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence) { }
}
