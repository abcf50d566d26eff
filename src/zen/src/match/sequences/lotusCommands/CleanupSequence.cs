/*
 * Handles end-of-game cleanup. It counts the PickFlowerSequence entries within this sequence whose
 * YouWon is true and reports that count as a challenge event. It then finishes every flower area
 * from 3 to 7 in the garden renderer.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.match;
	using solnerex.core.match.commands;
	using solnerex.core.match.sequence;
	using solnerex.core.prefabs.implementations.byflavor;
	using solnerex.core.util;
	using JetBrains.Annotations;
	using System.Collections.Generic;
	using System.Linq;
	using zen.src.challenges.events;
	using zen.src.match.sequences.zenCommands;
	using zen.src.zen.match.renderer;

	public class CleanupSequence : ContextSequence
	{
		[SequenceCommandConstructor("Cleanup")]
		public CleanupSequence(
			SequenceID id,
			[NotNull] string name,
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
		}

		protected override void build(SequenceBuilder sequence)
		{
			// The list is collected at build time, but YouWon is only read when the appended step
			// runs.
			var pickFlowerSequences =
				sequence.All<PickFlowerSequence>()
				.ToList();

			sequence.Append(() =>
			{
				var count =
					pickFlowerSequences
						.Count(a => a.YouWon);

				new YouControlledIncompleteFlowersAtEndOfGame(count).Fire();
			});

			sequence.Append(new AtomicAction(() =>
			{
				// Covers the same five flower areas, 3 to 7, that the selection command hints.
				for (int i = 3; i <= 7; i++)
				{
					Finder
						.FindOrThrow<GardenRenderer>()
						.FinishFlower(i);
				}
			}));
		}
	}
}
