/*
 * Plays the sequence that returns a targetless reaction. At its first entity move it runs that
 * move, then plays a card animation between the end points it resolved beforehand. The other
 * commands play unchanged and in order.
 */
using solnerex.core.match.sequence;
using solnerex.core.match.commands;
using solnerex.core.match.sequence.commands;
using solnerex.core.commands;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.match;
using solnerex.core.data.providers;
using cardinal.match;
using hydra.match.commands;
using cardinal.src.match.sequences;
using cardinal.src.match.commands;
using solnerex.core.match.commands.messageCommands;

namespace hydra.match.commands.sequences
{
	public class ReturnTargetlessReactionSequence : CardinalSequence
	{
		public readonly EntityMovedCommand PrimaryMove;
		
		[SequenceCommandConstructor("ReturnTargetlessProphecy")]
		public ReturnTargetlessReactionSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			foreach (var command in sequence)
			{
				// Only the first EntityMovedCommand becomes PrimaryMove; if none is found, this is
				// logged and every command plays unchanged.
				var move = command as EntityMovedCommand;
				if (move != null)
				{
					this.PrimaryMove = move;
					break;
				}
			}
			
			if (this.PrimaryMove == null)
			{
				Debug.LogError("Primary Move not found in " + this.GetType());
			}
		}
		
		protected override IEnumerator executeSequence()
		{
			for (var i = 0; i < this.sequence.Count; ++i)
			{
				var command = this.sequence[i];
				if (command == this.PrimaryMove)
				{
					var match = DataProvider.Get<HydraMatchData>();
					var card = match.Entities.All[this.PrimaryMove.EntityID];
					var anims = MoveAnimations.Find();
					MatchCurves.EndPoint? start;
					MatchCurves.EndPoint? end;
					// The card and its end points are resolved before the move is stepped, so they
					// describe the card's position before the move.
					anims.GetEndPoints(this.PrimaryMove, out start, out end);
					command = anims.GetAnim(card, start.Value, end.Value, MatchCardLayer.GameplayAnimation);

					// The move is stepped to completion here, and the loop below then plays the
					// animation in its place, so the move is applied before the card is animated.
					while (this.PrimaryMove.MoveNext ())
					{
						yield return this.PrimaryMove.Current;
					}
				}
				
				while (command.MoveNext ())
				{
					yield return command.Current;
				}
			}
		}
	}
}
