/*
 * Plays a control-gain sequence in order and replaces each entity-move command with a steal
 * animation whose direction depends on who controls the destination. When the sequence also holds
 * an attach-item sequence, that animation is wrapped in a present command that takes a screen
 * position. Every other command runs unchanged, and each one finishes before the next starts.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.match.commands;
using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.match.commands;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
    public class GainControlSequence : CardinalSequence
    {
        /// <summary>
        /// Set in the constructor when any direct child is an AttachItemSequence; a child nested
        /// deeper is not detected.
        /// </summary>
        private readonly bool present;
        [SequenceCommandConstructor("GainControl")]
        public GainControlSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
            for (var index = 0; index < sequence.Count; index++)
            {
                if (sequence[index] is AttachItemSequence)
                {
                    present = true;
                }
            }
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; ++i)
            {
                Command command = sequence[i];
                if (command is EntityMovedCommand)
                {
                    EntityMovedCommand move = command as EntityMovedCommand;
                    CardAnimations cardAnims = CardAnimations.Get();
                    HydraMatchData matchData = HydraMatchData.Find();
                    EntityComponent destinationEntity = matchData.Entities.All[move.DestinationID];
                    // Compares the destination's controlling player with player 1's account, so a
                    // destination controlled by anyone else counts as not player 1's.
                    bool destinationOwnedByPlayer1 = destinationEntity.GetOne<ControllingPlayerData>().ControllingPlayerID == matchData.Player1AccountID;
                    // When the destination is not player 1's, StealFromPlayer1 is chosen;
                    // otherwise StealFromPlayer2 is chosen.
                    Command animateMove = new AnimateSingleEntityMoveCommand(move, !destinationOwnedByPlayer1 ? cardAnims.StealFromPlayer1 : cardAnims.StealFromPlayer2);
                    if (present)
                    {
                        // The presentation point follows the same test: the center when the
                        // destination is not player 1's, otherwise player 1's right-hand point.
                        var destination = !destinationOwnedByPlayer1 ? matchData.PresentCenter : matchData.Player1PresentRight;
                        var entity = matchData.Entities.All[move.EntityID];
                        animateMove = new hydra.match.commands.PresentCommand(entity, move.DestinationID, destination, animateMove);
                    }

                    // The animation runs in place of the original move command, which is passed to
                    // it as an argument.
                    while (animateMove.MoveNext())
                    {
                        yield return animateMove.Current;
                    }
                }
                else
                {
                    while (command.MoveNext())
                    {
                        yield return command.Current;
                    }
                }
            }
            yield break;
        }
    }
}
