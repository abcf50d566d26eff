/*
 * Base for requests that change the integer settings map through ApplyTo and report completion and
 * success separately from that change.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.save
{
    public abstract class SaveRequest : ISaveSettingRequest
    {
        public bool Completed { get; private set; }
        public bool Success { get; private set; }

        /// <summary>
        /// Completed and Success are both set here and nowhere else, so they change together.
        /// </summary>
        public void Complete(bool success)
        {
            Completed = true;
            Success = success;
        }

        public abstract void ApplyTo(IDictionary<int, int> map);
    }
}
