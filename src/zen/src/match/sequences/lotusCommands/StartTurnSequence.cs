/*
 * Builds the StartTurn sequence: the constructor hands the command list to ContextSequence, and
 * build adds one prompt-hide step in front of it without changing the turn's own commands.
 */
using System.Collections;
using System.Collections.Generic;
using zen.match;
using zen.src.match.animations.commands;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.sequences.zenCommands;
using zen.src.zen.match;
using zen.attributes;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.util;
using zen.src.match.monobehaviours.renderers;
using zen.src.zen.match.pile;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;
using solnerex.core.match;
using solnerex.core.commands;
using zen.src.match.commands;

namespace zen.src.match.sequences.lotusCommands
{
	/// <summary>
	/// Hides the prompt at the very start of a new turn, before any turn command runs.
	/// </summary>
	public class StartTurnSequence : ContextSequence
	{
		
		/// <summary>
		/// Tags the constructor with the StartTurn key, as each sequence class in these files tags
		/// its own.
		/// </summary>
		[SequenceCommandConstructor("StartTurn")]
		
		public StartTurnSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) {}
		/// <summary>
		/// Unlike the other sequences, build adds no wrapping, staggering or wait.
		/// </summary>
		protected override void build(SequenceBuilder sequence)
		{
			// Prepend places the Hide() result ahead of every existing command.
			sequence.Prepend(Finder.FindOrThrow<PromptRenderer>().Hide());
		}
	}
}
