/*
 * Plays a return-to-deck sequence and gives the entity move a curved flight animation. The
 * constructor remembers the move. Execution steps the commands in order, and at that move it looks
 * up animation end points for the card's current parent and for the destination, then plays the
 * move along the matching curve.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using System.Collections;
using System.Collections.Generic;
using cardinal.match;
using solnerex.core.match;
using solnerex.core.match.commands;
using hydra.enums;
using solnerex.core.data.providers;
using cardinal.src.match.animations;
using UnityEngine;
using cardinal.match.selection;
using solnerex.core.data.composition;
using hydra.attributes;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.util;
using cardinal.src.match.commands;

namespace cardinal.src.match.sequences.commands
{
	public class ReturnToOwnersDeckSequence : CardinalSequence
	{
		private readonly EntityMovedCommand moveCommand;
		
		[SequenceCommandConstructor("ReturnToOwnersDeck")]
		public ReturnToOwnersDeckSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
			for (var i = 0; i < sequence.Count; ++i)
			{
				// The loop does not stop at a match, so when there are several EntityMovedCommands
				// the last one wins.
				var command = sequence[i] as EntityMovedCommand;
				if (command != null)
				{
					this.moveCommand = command;
				}
			}
		}
		
		protected override IEnumerator executeSequence()
		{
			for (var i = 0; i < this.sequence.Count; ++i)
			{
				var command = this.sequence[i];
				if (command == this.moveCommand)
				{
					var anims = MoveAnimations.Find();
					var match = HydraMatchData.Find();
					// The parent is read before the move is stepped, so it is still the pile the
					// card leaves.
					var owner = match.Entities.All[this.moveCommand.EntityID].Parent;
					var from = anims.GetEndPoint(owner.EntityID);
					var to = anims.GetEndPoint(this.moveCommand.DestinationID);
					// A missing end point on either side falls back to player 1's deck, so a curve
					// lookup still gets two end points.
					var curve = anims.Curves.GetCurve(from == null ? MatchCurves.EndPoint.Player1Deck : from.Value, to == null ? MatchCurves.EndPoint.Player1Deck : to.Value);
					command = new AnimateSingleEntityMoveCommand(this.moveCommand, curve.Curve);
				}
				
				while (command.MoveNext ())
				{
					yield return command.Current;
				}
			}
		}
	}
}
