using System;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.wargServer;

namespace cardinal.src.data
{
    /// <summary>
    /// Counts down to a time on the server's clock.
    /// </summary>
    public class CountdownTimerData : DataComponent
    {
        private readonly WargTime target;

        public CountdownTimerData(WargTime target)
        {
            this.target = target;
        }

        /// <summary>
        /// The time left until the target on the server's clock; TimeSpan.Zero once it has passed.
        /// </summary>
        public TimeSpan TimeRemaining
        {
            get
            {
                TimeSpan remaining = target - SessionProvider.Find().Session.ServerTimeNow();
                return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
            }
        }
    }
}
