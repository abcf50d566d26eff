using System;
using solnerex.core.ids;

namespace solnerex.core.timers
{
    /// <summary>
    /// Typed timer identifier made from a string or a Guid.
    /// </summary>
    public class TimerID : TypedID<TimerID> 
    {
        public TimerID(string id) : base(id) {}
        public TimerID(Guid id) : base(id) {}
    }
}
