using System.Collections;
using System.Linq;
using cardinal.match.data;
using solnerex.core.commands;
using solnerex.core.data.providers;

/// <summary>
/// Turn all timers off, as this is the last update of the match that must be played.
/// Further updates could confuse the UI.
/// </summary>
/// <seealso cref="solnerex.core.commands.CommandCI" />
public class StopMatchTimers : Command
{
	protected override IEnumerator execute()
	{
		HydraMatchData match = DataProvider.Get<HydraMatchData>();
		// Covers timers on both players and on the playmat; entities with no timers add nothing.
		var timers = match.Entities.Player1.Player.GetMany<NamedTimerData>()
			.Concat(match.Entities.Player2.Player.GetMany<NamedTimerData>())
			.Concat(match.Entities.Playmat.GetMany<NamedTimerData>());

		foreach (var timer in timers)
		{
			// Timers are disabled, not removed, so their data stays readable by the UI.
			timer.Enabled = false;
		}
		yield break;
	}
}
