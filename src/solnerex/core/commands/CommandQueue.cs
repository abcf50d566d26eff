/*
 * Unity component that runs commands one after another, finishing each before it takes the next.
 * Enqueue starts a command at once when nothing is active, steps it once synchronously and caches
 * the first value it yields; otherwise the command is appended to the queue. The Start coroutine
 * loops forever. It first hands back any cached yield, then keeps stepping the current command,
 * and when that command completes it dequeues the next one unless the queue is empty or a subclass
 * pauses dequeuing. Subclasses hook in through awake, start and getIsDequeuePaused.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.match.sequence.commands;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace solnerex.core.commands {
public class CommandQueue : MonoBehaviour, ICommandQueue
{
    public Command CurrentCommand { get; private set; }
    public IEnumerable<Command> Queue { get { return queue; } }
    protected readonly Queue<Command> queue = new Queue<Command>();
    private CommandExecutor executor;
    /// <summary>
    /// Set by Enqueue after its synchronous first step, so the Start loop yields that value instead
    /// of stepping the command a second time.
    /// </summary>
    private bool isCachedYield;
    private object cachedYield;

    private void Awake()
    {
        // In this class the executor is read only for its LogExecutions flag.
        this.executor = Finder.FindOrThrow<CommandExecutor>();
        awake();
    }

    /// <summary>
    /// A CurrentCommand that has completed but has not yet been cleared does not count as active.
    /// </summary>
    public bool Active
    {
        get
        {
            if (queue.Count > 0)
                return true;

            if (CurrentCommand != null && !CurrentCommand.Completed)
                return true;

            return false;
        }
    }

    public virtual void Enqueue(Command command)
    {
        if(Active)
        {
            queue.Enqueue(command);
            return;
        }
        
        if (!command.Started && executor.LogExecutions)
            logCommand(command);

        // If this first step already finishes the command, it never becomes current and nothing is
        // cached.
        if(command.MoveNext())
        {
            this.CurrentCommand = command;
            this.isCachedYield = true;
            this.cachedYield = command.Current;
        }
    }

    private static void logCommand(Command command)
    {
        var seqCommand = command as SequenceCommand;
        if(seqCommand != null)
            Debug.Log(string.Format("Executing:\n{0}", seqCommand.LogMessage()));
        else
            Debug.Log(string.Format("Executing: {0}.", command.GetType()));
    }

    public bool Contains(Command command)
    {
        if (command == null)
            return false;
        
        // The current command counts only while it is still incomplete.
        if (command == CurrentCommand && !CurrentCommand.Completed)
            return true;
        
        return queue.Contains(command);
    }

    public void Clear()
    {
        // Drops only the waiting commands; the current one keeps running.
        queue.Clear();
    }

    private IEnumerator Start()
    {
        start();
        while(true)
        {
            if (CurrentCommand != null && !CurrentCommand.Completed)
            {
                if(isCachedYield)
                {
                    isCachedYield = false;
                    yield return cachedYield;
                    // Enqueue may have cached a new value while this loop was suspended, so the
                    // cache is cleared only if it did not.
                    if (!isCachedYield)
                        cachedYield = null;
                    continue;
                }
                // Dequeued commands have not started yet, so they are logged here; Enqueue has
                // already logged the ones it started itself.
                if (!CurrentCommand.Started && executor.LogExecutions)
                    logCommand(CurrentCommand);
                
                // When MoveNext returns false, the loop goes round again without yielding, so the
                // next queued command is dequeued and stepped in the same frame.
                if (CurrentCommand.MoveNext())
                    yield return CurrentCommand.Current;
             }
            else if (queue.Count == 0 || getIsDequeuePaused())
            {
                CurrentCommand = null;
                yield return null;
            }
            else
            {
                CurrentCommand = queue.Dequeue();
            }
        }
    }

    public int Count { get { return queue.Count; }}
    protected virtual void awake() { }
    protected virtual void start() { }
    protected virtual bool getIsDequeuePaused() { return false; }
}
}
