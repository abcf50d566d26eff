using System.Collections.Generic;

namespace solnerex.core.commands
{
    /// <summary>
    /// Tracks the commands that have been created and not yet completed.
    /// </summary>
    public interface ICommandRegistry
    {
        void NewCommand(Command command);
        void AddExistingCommands(IEnumerable<Command> existingCommands);
        IEnumerable<Command> GetRunningCommands();
    }
}
