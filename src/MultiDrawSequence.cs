/*
 * Plays a multi-card draw by delegating all of its commands to a PreMulliganSequence built with
 * the same ID and name. If that sequence recorded any moves, the first move's destination owner
 * decides the next step. When that owner is Player1, mulligan mode is ended after the draw. An
 * empty draw, or a draw for the other player, leaves mulligan mode as it is.
 */
using solnerex.core.match;
using solnerex.core.match.sequence;
using System.Collections;
using solnerex.core.commands;
using System.Collections.Generic;
using solnerex.core.match.commands;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.match.messages;
using cardinal.src.match.sequences;
using solnerex.core.match.commands.messageCommands;

public class MultiDrawSequence : CardinalSequence {
    [SequenceCommandConstructor("MultiDraw")]
    public MultiDrawSequence(SequenceID id, string name, IList<Command> sequence)
        : base(id, name, sequence) {    }

    protected override IEnumerator executeSequence() {

        // The inner sequence consumes this sequence's command list, so those commands are not
        // stepped again here.
        PreMulliganSequence preMulligan = new PreMulliganSequence(this.ID, this.Name, this.sequence);

        while (preMulligan.MoveNext()) {
            yield return preMulligan.Current;
        }

        if (preMulligan.Moves.Count > 0) {

            HydraMatchData match = DataProvider.Get<HydraMatchData>();

            // Only the first move is checked. It assumes every card in the draw goes to the same
            // player's area.
            var first = match.Entities.All[preMulligan.Moves[0].DestinationID];
            var player = first.OwningPlayerID;

            //local player
            if (player == match.Player1AccountID) {
                EndMulliganMode endMulligan = new EndMulliganMode();
                while (endMulligan.MoveNext()) {
                    yield return endMulligan;
                }
            }
        }
    }
}
