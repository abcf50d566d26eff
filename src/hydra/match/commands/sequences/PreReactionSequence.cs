/*
 * Sequence registered as PreProphecySequence that runs its commands one at a time, substituting
 * two kinds. Each EntityMovedCommand becomes an animated single-entity move along a curve chosen
 * from the move's end points. Each EntityIntroducedCommand is run itself and then followed by a
 * PresentCommand toward the most recent move's destination. Any other command runs unchanged.
 */
using hydra.attributes;
using cardinal.src.match;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.match.sequence;

namespace hydra.match.commands.sequences
{

    public class PreReactionSequence : CardinalSequence
    {
        /// <summary>
        /// Destination of the most recent move, read by later intros; an intro before any move gets
        /// this field's default value.
        /// </summary>
        private EntityID destination;

        [SequenceCommandConstructor("PreProphecySequence")]
        public PreReactionSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();

            for (int i = 0; i < sequence.Count; i++)
            {
                Command command = sequence[i];
                EntityMovedCommand move = command as EntityMovedCommand;
                if (move != null)
                {
                    destination = move.DestinationID;
                    MoveAnimations moveAnimations = MoveAnimations.Find();
                    MatchCurves.EndPoint? start;
                    MatchCurves.EndPoint? end;

                    moveAnimations.GetEndPoints(move, out start, out end);

                    // Both end points are read with .Value, so GetEndPoints must fill both or a
                    // null one throws InvalidOperationException.
                    MatchCurve curve = moveAnimations.Curves.GetCurve(start.Value, end.Value);

                    // Only this wrapping command is stepped in the loop below; the original move
                    // is handed to it.
                    command = new AnimateSingleEntityMoveCommand(move, curve.Curve);
                }
                else
                {
                    EntityIntroducedCommand intro  = command as EntityIntroducedCommand;
                    if (intro != null)
                    {
                        var introducedEntity = match.Entities.All[intro.EntityID];
                        // The intro runs to completion first, then the PresentCommand runs in the
                        // shared loop.
                        command = new PresentCommand(introducedEntity, this.destination, match.PresentCenter);
                        while (intro.MoveNext()) yield return intro.Current;
                    }
                }

                while (command.MoveNext()) yield return command.Current;
            }
        }
    }
}
