using System;

namespace solnerex.core.timers
{
    /// <summary>
    /// One server timer as last reported: the time left when it was reported (Current), its
    /// limit (Max), and the rate it counts at in thousandths (1000 is real time). A rate of zero
    /// means the timer is paused; a timer with no time left has stopped running. Version rises
    /// with every report.
    /// </summary>
    public class Timer : IVersionedModel
    {
        public readonly TimerID ID;
        private SerializableTimer data;
        private ulong version = 1;

        public Timer(SerializableTimer data)
        {
            ID = data.ID;
            this.data = data;
        }

        public ulong Version
        {
            get { return version; }
        }

        public long ChangeRate
        {
            get { return data.ChangeRate; }
        }

        public TimeSpan Current
        {
            get { return TimeSpan.FromMilliseconds(data.InitialDuration); }
        }

        public TimeSpan Max
        {
            get { return TimeSpan.FromMilliseconds(data.MaxDuration); }
        }

        public bool Running
        {
            get { return data.InitialDuration > 0; }
        }

        public bool Paused
        {
            get { return data.ChangeRate == 0; }
        }
    }
}
