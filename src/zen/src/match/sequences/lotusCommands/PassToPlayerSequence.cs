/*
 * Ends a pass-to-player step by appending the pass-and-play dialog's fade-out after the sequence's
 * own commands.
 */
using System.Collections;
using System.Collections.Generic;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.sequences.zenCommands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;

namespace zen.src.match.sequences.lotusCommands
{
	internal class PassToPlayerSequence : ContextSequence
	{
		[SequenceCommandConstructor("PassToPlayer")]
		public PassToPlayerSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		protected override void build(SequenceBuilder sequence)
		{
			// Append places the fade-out last, so the dialog fades only after every earlier
			// command in the sequence.
			sequence.Append(Finder.FindOrThrow<PassAndPlayDialogRenderer>().FadeOut());
		}
	}
}
