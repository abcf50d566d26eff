using System.Collections;
using solnerex.core.commands;

/// <summary>
/// Takes the local player's hand out of the mulligan: the mulligan ends for the rest of the
/// match.
/// </summary>
public class EndMulliganMode : Command
{
    protected override IEnumerator execute()
    {
        HydraMatchData.Find().Mulligan.End();
        yield break;
    }
}
