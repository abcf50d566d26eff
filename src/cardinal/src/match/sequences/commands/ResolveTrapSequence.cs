/*
 * Plays a trap-resolution sequence and replaces its discard sub-sequence with a dissolve animation
 * that wraps it. The constructor requires a DiscardSequence and throws if none is present.
 * Execution steps the commands in order and swaps in the wrapper only for that discard.
 */
using hydra.match.commands;
using hydra.match.commands.sequences;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using System;
using solnerex.core.match;
using solnerex.core.commands;
using solnerex.core.data.providers;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace cardinal.src.match.sequences.commands
{
	public class ResolveTrapSequence : SequenceCommand
	{
		private readonly DiscardSequence discard;

		[SequenceCommandConstructor("ResolveTrapSequence")]
		public ResolveTrapSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			for (var i = 0; i < sequence.Count; ++i) {
				var command = sequence [i];
				// Only the first DiscardSequence is kept; any later one plays unchanged.
				if (this.discard == null) {
					this.discard = command as DiscardSequence;
				}
			}
			if (this.discard == null)
			{
				throw new Exception("No discard found in ResolveTrapSequence!");
			}
		}

		protected override IEnumerator executeSequence()
		{
			for (var i = 0; i < this.sequence.Count; ++i) {
				var command = this.sequence [i];
				if (command == this.discard) {
					var match = HydraMatchData.Find ();
					var card = match.Entities [this.discard.PrimaryMove.EntityID];
					// If the discarded card is the one shown at the center spot, the dissolve is
					// wrapped in an unpresent command aimed at the discard's destination.
					// Otherwise the "edictDissolve" variant wraps the discard directly.
					if (match.PresentCenter.Card == card.Composition)
					{
						var dissolveCommand = new DissolveCardCommand(card, command);
						command = new UnpresentCommand(dissolveCommand, match.PresentCenter, this.discard.PrimaryMove.DestinationID);
					}
					else
					{
						command = new DissolveCardCommand(card, command, "edictDissolve");
					}
				}
				while (command.MoveNext ()) {
					yield return command.Current;
				}
			}
		}
	}
}
