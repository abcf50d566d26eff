/*
 * Saved state for returning to a scene: a stack-reset flag and a coroutine that restores it.
 */
using System.Collections;

namespace cardinal.scenes {
    public interface IPreviousSceneState {
        bool ResetStack { get; }
        IEnumerator RestoreState();
    }
}
