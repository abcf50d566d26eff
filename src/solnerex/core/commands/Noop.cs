/*
 * Command that completes on its first MoveNext without yielding anything.
 */
using System.Collections;

namespace solnerex.core.commands {
public class Noop : Command 
{
    protected override IEnumerator execute() 
    {
        yield break;
    }
}
}
