/*
 * Sequence that returns a card from the graveyard, presenting it before the rest of its commands
 * run. The constructor finds the first ReturnFromGraveyardEffectCommand. It then finds the first
 * later EntityMovedCommand that moves the effect's source. That move is kept as PrimaryMove and
 * removed from the list passed in. Execution presents the card with that move first, then runs
 * every remaining command in order. A missing effect or move is only logged.
 */
using hydra.match.abilities.returnfromgeyard.commands;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace hydra.match.commands.sequences
{
    public class ReturnFromGraveyardSequence : CardinalSequence
    {
        /// <summary>
        /// Handed to the PresentCommand rather than run by the command loop.
        /// </summary>
        public readonly EntityMovedCommand PrimaryMove;

    [SequenceCommandConstructor("ReturnFromGraveyard")]
    public ReturnFromGraveyardSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
    {
        ReturnFromGraveyardEffectCommand rfgEffect = null;

        // Sequence collection replaces unpresented move before rfgEffect with staggered presented one
        foreach (Command command in sequence)
        {
            if (rfgEffect == null)
            {
                rfgEffect = command as ReturnFromGraveyardEffectCommand;
            }
            else if (PrimaryMove == null)
            {
                EntityMovedCommand move = command as EntityMovedCommand;
                // Only a move after the effect counts; a move of the source earlier in the list is
                // ignored.
                if (move != null && move.EntityID == rfgEffect.Effect.Source)
                {
                    this.PrimaryMove = move;
                    break;
                }
            }
        }

        sequence.Remove(PrimaryMove);

        // Missing commands are only logged; construction still completes.
        if (rfgEffect == null) Debug.LogError("ReturnFromGraveyardEffect not found!");
        if (PrimaryMove == null) Debug.LogError("Primary Move not found!");
    }

    protected override IEnumerator executeSequence()
        {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();
            var card = match.Entities.All[this.PrimaryMove.EntityID];
            var isPlayer1 = card.GetOne<ControllingPlayerData>().ControlledByPlayer1;
            // Cards controlled by player 1 present at Player1PresentRight, all others at
            // PresentCenter.
            var animCommand = new PresentCommand(card, this.PrimaryMove.DestinationID, isPlayer1 ? match.Player1PresentRight : match.PresentCenter, this.PrimaryMove);
            while (animCommand.MoveNext()) yield return animCommand.Current;

            // Runs after the presentation finishes, in list order.
            for (int i = 0; i < sequence.Count; i++)
            {
                Command command = sequence[i];
                while (command.MoveNext()) yield return command.Current;
            }
        }
    }
}
