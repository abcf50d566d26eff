using System;
using System.Collections;
using solnerex.core.commands;

namespace hydra.match.commands
{
	/// <summary>
	/// Waits until no card animator of the lanes is still settling into its idle state.
	/// </summary>
	public class WaitForLaneIdle : Command
	{
		protected override IEnumerator execute()
		{
			while (Array.Exists(UnityEngine.Object.FindObjectsOfType<LaneEffectAnimator>(), a => a.InTransition))
			{
				yield return null;
			}
		}
	}
}
