/*
 * Animates a petal pick and awards a point for it. Each move is played on its own curve, flavored
 * by that move's player. After every attribute change, the changed entity's PlayerData score goes
 * up by 1.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.match.commands;
	using solnerex.core.match.commands.messageCommands;
	using solnerex.core.match.sequence;
	using solnerex.core.util;
	using JetBrains.Annotations;
	using System.Collections.Generic;
	using zen.data;
	using zen.enums;
	using zen.src.match.animations.commands;
	using zen.src.match.sequences.zenCommands;
	using zen.src.zen.match;

	public class PickPetalSequence : ContextSequence
	{
		/// <summary>
		/// Index of the moved entity within its parent's children, read at construction; the last
		/// move command wins, and the value stays 0 when there is no move.
		/// </summary>
		public readonly int positionInParent = 0;

		[SequenceCommandConstructor("PickPetal")]
		public PickPetalSequence(
			SequenceID id,
			[NotNull] string name,
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
			foreach(var command in sequence)
			{
				var move = command as EntityMovedCommand;
				if(move != null)
				{
					positionInParent = CollectionUtil.FirstIndexOf(move.Entity.Parent.Children, (a) => a == move.Entity);
				}
			}
		}

		protected override void build(SequenceBuilder sequence)
		{
			sequence.WrapAll<EntityMovedCommand>(a =>
				new RunCommandsInCurveGroup(
					SOLNEREXEnumerable.Only(a.Entity),
					context.WithFlavors(Finder.FindOrThrow<MatchData>().PlayerFlavorForMove(a)),
					SOLNEREXEnumerable.Only<Command>(a)
				)
			);
			// The modified entity must have a PlayerData component, or GetOne finds nothing to
			// score.
			sequence.AddAfterAll<AttributeModifiedCommand>(@_ =>
				new AtomicAction(() => 
					Finder
						.FindOrThrow<MatchData>()
						.Entities[@_.EntityID]
						.GetOne<PlayerData>()
						.AddScore(1)
				)
			);
		}
	}
}
