/*
 * Named timer data bound to the timer named "MulliganTimer"; all of its behaviour comes from
 * NamedTimerData.
 */
using solnerex.core.attributes;
using solnerex.core.timers;

namespace cardinal.match.data {
    public class MulliganTimerData : NamedTimerData {
        public MulliganTimerData(Timers allTimers, ReadOnlyAttribute<NamedTimer[]> timers) : base("MulliganTimer", allTimers, timers) { }
    }
}
