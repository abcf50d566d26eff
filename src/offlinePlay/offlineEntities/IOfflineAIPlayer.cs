/*
 * Declares the contract for AI players, which answer a selection message for a match through an
 * enumerator.
 */
using System.Collections;
using solnerex.core.match.selection.messages;
using offlinePlay;
using offlinePlay.offlineActions;

namespace offlinePlay.offlineEntities {
    public interface IOfflineAIPlayer {
        IEnumerator SelectFrom(SelectionMessage selection, OfflineMatch match);
    }
}
