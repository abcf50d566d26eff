/*
 * Plays a predicted return of a card to a pile in two steps. It executes a move of the card entity
 * into the pile and waits for it. It then plays the card's PredictPlay-layer move animation, using
 * the initial visibility map and the default path. The command ends when that animation completes.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match.commands.messageCommands;

namespace hydra.match.commands
{
	public class PredictPlayReturn : Command
	{
		private readonly Dictionary<DataComposition, VisibilityConfiguration> initial;
		private readonly EntityComponent card;
		private readonly EntityComponent pile;


		public PredictPlayReturn(Dictionary<DataComposition, VisibilityConfiguration> initial, EntityComponent card, EntityComponent pile)
		{
			this.initial = initial;
			this.card = card;
			this.pile = pile;
		}

		protected override IEnumerator execute()
		{
			CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

			var paths = CardAnimations.Get();

			{
				var moveCommand = new EntityMovedCommand(card.EntityID, pile.EntityID);
				executor.Execute(moveCommand);

				while (!moveCommand.Completed)
				{
					yield return null;
				}

				// Starts only after the move has completed, so the two never run at the same time.
				var predictReset = new PlayCardAnimation(paths.GetMoveAnimation(MatchCardLayer.PredictPlay, initial, card, paths.Default));
				executor.Execute(predictReset);

				while (!predictReset.Completed)
				{
					yield return null;
				}
			}
		}
	}
}
