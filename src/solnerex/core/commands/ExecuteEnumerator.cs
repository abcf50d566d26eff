/*
 * Command that adapts any enumerator by forwarding each value it yields until it ends. Afterwards
 * the reference is dropped, so ToString no longer shows the wrapped enumerator.
 */
using System.Collections;

namespace solnerex.core.commands {
public class ExecuteEnumerator : Command
{
    private IEnumerator context;

    public ExecuteEnumerator(IEnumerator context)
    {
        if (context == null)
            throw new System.ArgumentNullException();
        this.context = context;
    }
    
    protected override IEnumerator execute()
    {
        while (context.MoveNext())
        {
            yield return context.Current;
        }
        context = null;
    }

    public override string ToString()
    {
        return string.Format("ExecuteEnumerator for: {0}", context);
    }
}
}
