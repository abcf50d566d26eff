/*
 * Base for resumable units of work that a coroutine runner steps one yield at a time. Each
 * subclass supplies execute(); MoveNext creates that enumerator on its first call and then
 * advances it. Once it finishes, throws or is marked completed, Completed stays true and later
 * MoveNext calls return false. Every constructed command registers itself with a shared static
 * registry, which is created on first use. Swapping in another registry hands it the commands the
 * old one reports as running.
 */
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace solnerex.core.commands {
public abstract class Command : IEnumerator
{
    private static ICommandRegistry commandRegistry;
    public static ICommandRegistry CommandRegistry
    {
        get
        {
            if (commandRegistry == null)
                commandRegistry = new CommandRegistry();
            return commandRegistry;
        }
        set
        {
            if (value == null)
                throw new System.ArgumentNullException();
            // Before the switch, the new registry is given the old one's running commands so that
            // they stay tracked.
            if (commandRegistry != null)
                value.AddExistingCommands(commandRegistry.GetRunningCommands());
                
            commandRegistry = value;
        }
    }
    
    public bool Started { get; private set; }
    public bool Completed { get; private set; }
    /// <summary>
    /// Keeps the "Current before MoveNext" error to a single log per command.
    /// </summary>
    private bool errorAlreadyThrown;
    private IEnumerator context;
    public object Current
    {
        get
        {
            // Reading Current before the first MoveNext returns null rather than throwing.
            if (context == null)
            {
                if (!errorAlreadyThrown)
                {
                    Debug.LogError("Current was called before MoveNext!");
                    errorAlreadyThrown = true;
                }
                return null;
            }
            return context.Current;
        }
    }

    public bool MoveNext()
    {
        if (Completed)
            return false;

        if (context == null)
            context = this.execute();

        Started = true;
        
        // An exception from execute() marks the command completed before it is rethrown, so a
        // failed command is not stepped again.
        try
        {
            Completed = !context.MoveNext();
        }
        catch
        {
            Completed = true;
            throw;
        }

        return !Completed;
    }

    /// <summary>
    /// Lets a subclass end early: the next MoveNext returns false and does not advance execute()
    /// any further.
    /// </summary>
    protected void MarkCompleted()
    {
        Completed = true;
    }

    /// <summary>
    /// A command cannot be restarted, because its execute() enumerator is created only once.
    /// </summary>
    void IEnumerator.Reset()
    {
        throw new System.NotSupportedException();
    }

    /// <summary>
    /// Returns the command itself, so iterating it in foreach consumes the command.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return this;
    }

    protected abstract IEnumerator execute();

    protected Command()
    {
        this.Completed = false;
        // Registration happens in the base constructor, before any subclass constructor body has
        // run.
        Command.CommandRegistry.NewCommand(this);
    }
    
    public override string ToString()
    {
        return GetType().Name;
    }

}
}
