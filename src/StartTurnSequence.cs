/*
 * Sequence registered as StartTurn that clears the interaction model before running its commands
 * in order.
 */
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using System.Collections;
using System.Collections.Generic;

public class StartTurnSequence : CardinalSequence {
	[SequenceCommandConstructor("StartTurn")]
	public StartTurnSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence) {}

	protected override IEnumerator executeSequence()
	{
		// Cleared before any command in the sequence runs.
		HydraMatchData.Find().InteractionModel.Clear(false);

		var serial = new ExecuteSerial(sequence);
		while (serial.MoveNext()) yield return serial.Current;
	}
}
