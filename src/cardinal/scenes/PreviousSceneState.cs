/*
 * Scene-history entry that restores a scene by running a ChangeScene command for the stored scene
 * name. RestoreState yields the executor's result so callers can wait on it. ResetStack is only
 * stored for the code that reads the history.
 */
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.scenes
{
    public class PreviousSceneState: IPreviousSceneState
    {
        public bool ResetStack
        {
            get;
            private set;
        }

        private SceneName previousScene;

        public PreviousSceneState(SceneName previousScene, bool resetStack = false)
        {
            this.previousScene = previousScene;
            ResetStack = resetStack;
        }

        public IEnumerator RestoreState()
        {
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(previousScene, null, false, true));
        }
    }
}
