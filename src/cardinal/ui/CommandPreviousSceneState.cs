/*
 * Scene-history entry that restores state by running a stored Command rather than a scene change.
 * RestoreState yields the executor's result so callers can wait on it. ResetStack is only stored
 * for the code that reads the history.
 */
using System.Collections;

using cardinal.scenes;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.ui
{
    public class CommandPreviousSceneState: IPreviousSceneState
    {
        public bool ResetStack
        {
            get;
            private set;
        }

        private Command stateCommand;

        public CommandPreviousSceneState(Command stateCommand, bool resetStack = false)
        {
            this.stateCommand = stateCommand;
            ResetStack = resetStack;
        }

        public IEnumerator RestoreState()
        {
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(stateCommand);
        }
    }
}
