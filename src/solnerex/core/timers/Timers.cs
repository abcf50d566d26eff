using solnerex.core.data.@async;
using UnityEngine;

namespace solnerex.core.timers
{
    /// <summary>
    /// The session's server timers by ID, found in the scene. Entities name their timers
    /// (NamedTimer) and look them up here.
    /// </summary>
    public sealed class Timers : MonoBehaviour, IAsyncData, IVersionedModel
    {
        private readonly VersionedMap<TimerID, Timer> all = new VersionedMap<TimerID, Timer>();
        private bool initialized;
        private ulong version = 1;

        public ReadOnlyVersionedMap<TimerID, Timer> All
        {
            get { return all.AsReadOnly; }
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        public ulong Version
        {
            get { return version + all.AsReadOnly.Version; }
        }

        /// <summary>
        /// The client has no request for timers, so they are ready at once.
        /// </summary>
        void IAsyncData.Request()
        {
            if (!initialized)
            {
                initialized = true;
                version++;
            }
        }
    }
}
