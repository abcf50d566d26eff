using System.Collections;
using solnerex.core.commands;

/// <summary>
/// Leaves the local player's redraw (mulligan) mode: the match's mulligan model ends for good.
/// </summary>
public class EndMulliganMode : Command
{
	protected override IEnumerator execute()
	{
		HydraMatchData.Find().Mulligan.End();
		yield break;
	}
}
