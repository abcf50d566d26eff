/*
 * Replays a server sequence one child at a time, in its original order. Each entity move is
 * wrapped with a flight animation built from the move's start and end points on the gameplay
 * animation layer. Other children run unchanged. The match data and animation helpers are looked
 * up again for every move.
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
    public class NoReactionSequence : CardinalSequence {
        [SequenceCommandConstructor("NoProphecy")]
        public NoReactionSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence) { }

        protected override IEnumerator executeSequence() {
            // This value is never read below.
            var animator = CardAnimations.Get();

            for (int i = 0; i < sequence.Count; i++) {
                var childCommand = sequence[i];

                // Every move in the sequence gets its own flight animation, run in series after
                // its move.
                var move = childCommand as EntityMovedCommand;
                if (move != null) {

                    var match = DataProvider.Get<HydraMatchData>();
                    EntityComponent entity = match.Entities.All[move.EntityID];

                    MatchCurves.EndPoint? startPoint, end;
                    MoveAnimations animations = MoveAnimations.Find();
                    // Both end points must come back set, since reading Value on an empty nullable
                    // on the next line throws.
                    animations.GetEndPoints(move, out startPoint, out end);
                    solnerex.core.commands.Command anim = animations.GetAnim(entity, startPoint.Value, end.Value, MatchCardLayer.GameplayAnimation);

                    childCommand = new ExecuteSerial(childCommand, anim);
                }

                // Each child is run to completion before the next index is read, so later children
                // see the state left by earlier moves.
                while (childCommand.MoveNext()) {
                    yield return childCommand.Current;
                }
            }
        }
    }
}
