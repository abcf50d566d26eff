/*
 * Accepts game messages without running them, only noting whether a sequence message wraps
 * ResignedFromGame. Blocking follows the selection factory's InSelection flag until that
 * resignation arrives, after which it stays false.
 */
using solnerex.core.match;
using solnerex.core;
using solnerex.core.match.delorean;
using solnerex.core.match.sequence.messages;
using solnerex.core.match.selection;
using solnerex.core.ids;
using solnerex.core.util;
using zen.data;
using zen.src.matchMaking.messages;
using solnerex.core.selection;

namespace zen.src.zen.match {
    public class PredictPlayQueue: IDeloreanExecutionQueue {
        FlavoredSelectionNodeCommandFactory selectionCommands;
        /// <summary>
        /// Set once by Enqueue and never cleared, so a single resignation message ends blocking for
        /// the life of this queue.
        /// </summary>
        bool resigned = false;

        public PredictPlayQueue() {
            selectionCommands = Finder.FindOrThrow<FlavoredSelectionNodeCommandFactory>();
        }

        public bool Blocking {
            get {
                return !resigned && selectionCommands.InSelection;
            }
        }
        
        public void Enqueue(IGameMessage message) {
            SequenceMessage sequenceMessage = message as SequenceMessage;
            if (sequenceMessage != null && sequenceMessage.Msg is ResignedFromGame) resigned = true;
        }

        /// <summary>
        /// Never reports an error: error is ErrorInfo.NONE for every message.
        /// </summary>
        public void Enqueue(IGameMessage message, out ErrorInfo error) {
            Enqueue(message);
            error = ErrorInfo.NONE;
        }
    }
}
