using solnerex.core.data.@async;
using UnityEngine;

namespace solnerex.core.timers
{
    /// <summary>
    /// The session's server timers by ID, found in the scene. Entities name their timers
    /// (NamedTimer) and look them up here. Set takes the server's report of timers: a known
    /// timer is updated in place, so whoever holds it sees its new version.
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
        /// The client has no request for timers, so they are ready at once, empty until Set brings
        /// the server's.
        /// </summary>
        void IAsyncData.Request()
        {
            if (!initialized)
            {
                initialized = true;
                version++;
            }
        }

        public void Set(SerializableTimer[] timers)
        {
            foreach (SerializableTimer data in timers)
            {
                Timer timer;
                if (all.TryGetValue(data.ID, out timer))
                {
                    timer.Update(data);
                    version++;
                }
                else
                {
                    all[data.ID] = new Timer(data);
                }
            }
            initialized = true;
        }
    }
}
