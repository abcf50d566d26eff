/*
 * Opens the game by running every command of the initial deal staggered, with 0.2 passed as the
 * stagger value.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using solnerex.core.commands;
	using solnerex.core.match.sequence;
	using JetBrains.Annotations;
	using System.Collections.Generic;
	using zen.src.match.sequences.zenCommands;
	using solnerex.core.match.commands;
	using solnerex.core.util;
	using zen.src.match.animations.commands;

	public class InitialDealSequence : ContextSequence
	{
		[SequenceCommandConstructor("InitialDeal")]
		public InitialDealSequence(
			SequenceID id,
			[NotNull] string name,
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
		}

		protected override void build(SequenceBuilder sequence)
		{
			sequence.WrapEverything(everything => new RunCommandsStaggered(everything, 0.2f));
		}
	}
}
