/*
 * A named timer view bound to the timer called PromptTimer.
 */
using solnerex.core.attributes;
using solnerex.core.timers;

namespace cardinal.match.data
{
	public class PromptTimerData : NamedTimerData
	{
		public PromptTimerData(Timers allTimers, ReadOnlyAttribute<NamedTimer[]> timers) : base("PromptTimer",allTimers,timers) { }
	}
}
