/*
 * Command that starts a set of child commands together and finishes once every child reports
 * Completed. The set comes from a factory that is evaluated only when execution begins, and is
 * then snapshotted for ToString. Each child is launched through its Execute method, and completion
 * is then polled once per yield.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.util;

namespace solnerex.core.commands {
public class ExecuteParallel : Command {

    private readonly Func<IEnumerable<Command>> _commands;
    private List<Command> commands;
    
    public ExecuteParallel(Func<IEnumerable<Command>> commands) {
        _commands = commands;
    }
    
    /// <summary>
    /// A list is used as it is; any other sequence is copied to a list when the factory runs at
    /// execution time.
    /// </summary>
    public ExecuteParallel(IEnumerable<Command> commands) : this(() => commands as IList<Command> ?? commands.ToList()) { }

    public ExecuteParallel(params Command[] commands) : this(commands as IEnumerable<Command>) { }

    protected override IEnumerator execute()
    {
        commands = _commands().ToList();
        var remaining = new List<Command>(commands);

        foreach (var command in remaining) {
            command.Execute();
        }

        // Children that finished on launch are removed before the first yield, so a set in which
        // every child finishes at once completes without yielding.
        remaining.RemoveAll(x => x.Completed);

        while(remaining.Count > 0) {
            yield return null;
            remaining.RemoveAll(x => x.Completed);
        }
    }

    public override string ToString()
    {
        return string.Format("ExecuteParallel: {0}", commands == null ? "Not yet executing." : commands.JoinString(", ")); 
    }
}
}
