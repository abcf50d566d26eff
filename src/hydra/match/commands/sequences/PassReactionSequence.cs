/*
 * Plays a pass-reaction sequence. Each entity move is swapped for a single-entity move animation
 * along the curve between its start and end points, and every other command runs as it is. When a
 * move lands somewhere not controlled by Player1, HydraSelectionControl is told that Player 2's
 * reaction has ended. That signal is sent while the animation command is being built, before it
 * plays.
 */
using solnerex.core.match.commands;
using UnityEngine;
using System.Collections;
using solnerex.core.match;
using solnerex.core.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using solnerex.core.attributes;
using solnerex.core.ids;
using solnerex.core.account;
using System.Collections.Generic;
using Vectrosity;
using solnerex.core.data;
using solnerex.core.rendererManagement;
using solnerex.core.data.providers;
using solnerex.core.data.composition;
using cardinal.src.match.sequences;

namespace hydra.match.commands.sequences {
    public class PassReactionSequence : CardinalSequence {
        [SequenceCommandConstructor("PassProphecy")]
		public PassReactionSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence) { }

		protected override IEnumerator executeSequence() {
			for (int i = 0; i < sequence.Count; i++) {
				var childCommand = sequence[i];

				var move = childCommand as EntityMovedCommand;
				if (move != null) {
					MatchCurves.EndPoint? start, end;
					MoveAnimations animations = MoveAnimations.Find();
					animations.GetEndPoints(move, out start, out end);

					// The curve comes from the move's two end points, so the animation path
					// depends on where the entity leaves from and where it arrives.
					MatchCurve curve = animations.Curves.GetCurve(start.Value, end.Value);

					childCommand = new AnimateSingleEntityMoveCommand(move, curve.Curve);

					//player 2 reaction animation ended, so unblock main thread till player2 is done moving
					HydraMatchData match = HydraMatchData.Find();
					EntityComponent destinationEntity = match.Entities[move.DestinationID];
					// Control is read from the destination entity, not from the moved card. So a
					// move into Player 2's area sends the signal whoever owns the card.
					bool player1Destination = destinationEntity.GetOne<ControllingPlayerData>().ControlledByPlayer1;
					if (!player1Destination) {
						HydraSelectionControl.Get().SignalPlayer2ReactionEnded();
					}
				}

				// Runs either the replacement animation or the original command, one step per
				// yield.
				while (childCommand.MoveNext()) {
					yield return childCommand.Current;
				}
			}
		}
	}
}
