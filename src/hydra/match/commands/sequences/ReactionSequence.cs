/*
 * Sequence registered as Prophecy that runs each command in order. After any PlayCardSequence
 * whose IsPlayer1 is false, it signals HydraSelectionControl that the player 2 reaction ended.
 */
using cardinal.src.match;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.attributes;
using System.Collections;
using System.Collections.Generic;

namespace hydra.match.commands.sequences
{

    public class ReactionSequence : CardinalSequence
    {

        [SequenceCommandConstructor("Prophecy")]
        public ReactionSequence(SequenceID id, string name, IList<Command> sequence) 
            : base(id, name, sequence) 
        {}

        protected override IEnumerator executeSequence()
        {
            CardAnimations paths = CardAnimations.Get();

            for (int i = 0; i < sequence.Count; i++)
            {
                Command command = sequence[i];
                while (command.MoveNext()) yield return command.Current;


                // Checked only after the command has fully run, so the signal follows the whole
                // play.
                PlayCardSequence playCardSequence = command as PlayCardSequence;
                //If player 2, send a signal to player 1 that reaction shuffle is done
                if (playCardSequence != null && !playCardSequence.IsPlayer1) HydraSelectionControl.Get().SignalPlayer2ReactionEnded();
            }
        }
    }
}
