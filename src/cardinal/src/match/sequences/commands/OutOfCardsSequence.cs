/*
 * Plays the out-of-cards sequence one command at a time and, right after its entity introduction,
 * inserts a draw-then-mill animation. That animation carries the introduced card to a presentation
 * spot and then to its owner's remove-from-game pile, with a deck-empty feedback key. The
 * constructor finds the introduction once. Execution builds the animation from current match data
 * before it steps any command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using hydra;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using cardinal.src.match.commands;
using UnityEngine;
using Object = UnityEngine.Object;

namespace cardinal.src.match.sequences.commands
{
	public class OutOfCardsSequence : CardinalSequence
	{
		private readonly EntityIntroducedCommand introduction;
		
		[SequenceCommandConstructor("OutOfCards")]
		public OutOfCardsSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			foreach (var command in sequence)
			{
				// Stops at the first EntityIntroducedCommand; if there is none, the field ends as
				// null.
				introduction = command as EntityIntroducedCommand;
				if (introduction != null)
				{
					break;
				}
			}
		}

		protected override IEnumerator executeSequence()
		{
			IEnumerator moveAnim;
			if (introduction == null)
			{
				moveAnim = null;
				Debug.LogWarning("Could not find an introduction in OutOfCards sequence.");
			}
			else
			{
				var match = Finder.FindOrThrow<HydraMatchData>();
				var card = match.Entities.All[introduction.EntityID];
				// owner is true for a player 1 card, which picks the right-side spot, player 1's
				// pile and the own-deck message; any other owner gets the center spot, player 2's
				// pile and the opponent message.
				var owner = match.Entities.All[introduction.EntityID].OwningPlayerID == match.Player1AccountID;
				var dest = owner ? match.Player1PresentRight : match.PresentCenter;
				var graveyard = owner ? match.Entities.Player1.RemoveFromGamePile : match.Entities.Player2.RemoveFromGamePile;
				var failFeedback = owner ? "match.failfeedback.deckisempty" : "match.failfeedback.opponentdeckisempty";
				moveAnim = new DrawThenMill(card, dest, new EntityMovedCommand(card.EntityID, graveyard.EntityID), owner, failFeedback);
			}
			foreach (var command in this.sequence)
			{
				while (command.MoveNext())
				{
					yield return command.Current;
				}
				// The animation starts only after the introduction command has been fully stepped.
				if (command == introduction)
				{
					while (moveAnim.MoveNext())
					{
						yield return moveAnim.Current;
					}
				}
			}
		}
	}
}
