/*
 * Deals wildflowers. All commands run along one curve carrying each moved entity, flavored as
 * moving from the wildflower deck to the wildflower area.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using solnerex.core.match;
	using solnerex.core.match.commands;
	using solnerex.core.match.sequence;
	using solnerex.core.commands;
	using JetBrains.Annotations;
	using System.Collections.Generic;
	using System.Linq;
	using zen.src.match.animations.commands;
	using zen.src.match.sequences.zenCommands;

	public class DealWildflowersSequence : ContextSequence
	{
		[SequenceCommandConstructor("DealWildflowers")]
		public DealWildflowersSequence(
			SequenceID id,
			[NotNull] string name,
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
		}

		protected override void build(SequenceBuilder sequence)
		{
			sequence.WrapEverything(everything =>
				new RunCommandsInCurve(
					everything.OfType<EntityMovedCommand>().Select(a => a.Entity).ToArray(),
					context.WithFlavors("FromWildflowerDeck", "ToWildflowerArea"),
					everything.ToArray()
				)
			);
		}
	}
}
