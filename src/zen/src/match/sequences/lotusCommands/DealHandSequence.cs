/*
 * Animates a deal from deck to hand. Added-entity commands run first, then introduction commands,
 * each serially. After that, every command in the sequence plays along a curve carrying the moved
 * cards. The context is flavored FromDeck and ToHand, plus the player flavor of the first move
 * when there is one.
 */
namespace zen.src.match.sequences.lotusCommands
{
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.match;
	using solnerex.core.match.commands;
	using solnerex.core.match.commands.messageCommands;
	using solnerex.core.match.sequence;
	using solnerex.core.util;
	using JetBrains.Annotations;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using zen.src.match.animations.commands;
	using zen.src.match.sequences.zenCommands;
	using zen.src.zen.match;
	using zen.src.zen.match.pile;

	public class DealHandSequence : ContextSequence
	{
		[SequenceCommandConstructor("DealHand")]
		public DealHandSequence(
			SequenceID id,
			[NotNull] string name,
			[NotNull] IList<Command> sequence)
			: base(id, name, sequence)
		{
		}

		IEnumerator BubbleIntroductionsThenDealHand(IEnumerable<Command> everything)
		{
			var context =
				this.context.WithFlavors("FromDeck", "ToHand");
			var playerFlavor =
				Finder
					.FindOrThrow<MatchData>()
					.PlayerFlavorForMove(everything.OfType<EntityMovedCommand>().First());
			if (playerFlavor != null)
			{
				context = context.WithFlavors(playerFlavor);
			}

			var cards = everything.OfType<EntityMovedCommand>().Select((EntityMovedCommand a) => a.Entity).ToArray<EntityComponent>();
			yield return new ExecuteSerial(everything.OfType<EntityAddedCommand>().Cast<Command>());
			yield return new ExecuteSerial(everything.OfType<EntityIntroducedCommand>().Cast<Command>());

			// Only the "Player" flavor sorts the cards by petal order, so other hands are dealt in
			// move order.
			if (playerFlavor == "Player")
			{
				System.Array.Sort<EntityComponent>(cards, FanArea.ComparePetals);
			}

			// The order is reversed before the curve runs; for sorted cards [a, b, c] the curve
			// receives [c, b, a].
			yield return new RunCommandsInCurve(cards.Reverse().ToArray<EntityComponent>(), context, everything.ToArray());
		}

		protected override void build(SequenceBuilder sequence)
		{
			sequence.WrapEverything(everything => BubbleIntroductionsThenDealHand(everything));
		}
	}
}
