using System.Collections.Generic;
using UnityEngine;

namespace cardinal.util
{
    /// <summary>
    /// Keeps the screen from sleeping while at least one requester asks it to; once the last one
    /// withdraws, the device's own sleep setting applies again.
    /// </summary>
    public class SleepTimeoutMonitor : MonoBehaviour
    {
        private readonly HashSet<ISleepTimeoutRequester> requesters = new HashSet<ISleepTimeoutRequester>();

        public void RequestSleepPrevention(ISleepTimeoutRequester requester)
        {
            requesters.Add(requester);
            apply();
        }

        public void UnrequestSleepPrevention(ISleepTimeoutRequester requester)
        {
            requesters.Remove(requester);
            apply();
        }

        private void apply()
        {
            Screen.sleepTimeout = requesters.Count > 0 ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
        }
    }
}
