/*
 * Reports a command as alive while it has not been garbage-collected and has not completed. The
 * weak reference keeps this tracker from holding the command in memory, and the source name is
 * fixed to the command's type name.
 */
using Command = solnerex.core.commands.Command;

namespace solnerex.u5bundles.bundles.caching
{
  public class CommandTracker : IReferenceTracker
  {
    private readonly System.WeakReference command;
    private readonly string sourceName;

    public CommandTracker(Command command)
    {
      this.command = new System.WeakReference(command);
      sourceName = command.GetType().Name;
    }

    public bool StillAlive()
    {
      return command.IsAlive && !((Command) command.Target).Completed;
    }

    public string GetSourceName()
    {
      return sourceName;
    }
  }
}
