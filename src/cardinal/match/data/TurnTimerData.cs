/*
 * A named timer view bound to the timer called TurnTimer.
 */
using solnerex.core.attributes;
using solnerex.core.timers;

namespace cardinal.match.data
{
	public class TurnTimerData : NamedTimerData
	{
		public TurnTimerData(Timers allTimers, ReadOnlyAttribute<NamedTimer[]> timers) : base("TurnTimer",allTimers,timers) { }
	}
}
