using System.Collections;
using solnerex.core.commands;
using UnityEngine;

namespace zen.src.zen.match {
    /// <summary>
    /// Run when the match's game state has not come within MatchData's wait: the timeout is
    /// reported to the error log.
    /// </summary>
    public class PlaymatTimeout : Command {
        protected override IEnumerator execute() {
            Debug.LogError("Timed out waiting for the playmat");
            yield break;
        }
    }
}
