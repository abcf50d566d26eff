/*
 * Command that runs enumerators strictly in order, forwarding every value each one yields before
 * it moves to the next. The list is copied at construction, so later changes to the source
 * sequence have no effect. Commands are treated as plain enumerators through Cast.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.util;

namespace solnerex.core.commands {
public class ExecuteSerial : Command {

    private readonly List<IEnumerator> commands;
    
    public ExecuteSerial(IEnumerable<IEnumerator> commands) {
        this.commands = new List<IEnumerator>(commands);
    }

    public ExecuteSerial(IEnumerable<Command> commands) : this(commands.Cast<IEnumerator>()) { }

    public ExecuteSerial(params IEnumerator[] commands) : this(commands as IEnumerable<IEnumerator>) { }

    protected override IEnumerator execute()
    {
        foreach(var command in commands) {
            while(command.MoveNext()) {
                yield return command.Current;
            }
        }
    }

    public override string ToString()
    {
        return string.Format("ExecuteSerial: ({0})", commands.JoinString(", ")); 
    }
}
}
