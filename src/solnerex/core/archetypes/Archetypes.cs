using UnityEngine;
using solnerex.core.data.async;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// Scene access to all archetypes by ID. Everything but Initialized needs SetSource called
    /// first.
    /// </summary>
    public sealed class Archetypes : MonoBehaviour, IAsyncData, IVersionedModel
    {
        IArchetypeSource source;

        public ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All => source.All;

        public void SetSource(IArchetypeSource source) => this.source = source;

        /// <summary>
        /// Throws KeyNotFoundException for an unknown ID.
        /// </summary>
        public ArchetypeComponent Get(ArchetypeID id) => All[id];

        /// <summary>
        /// Reports false while no source is set, rather than throwing.
        /// </summary>
        public bool Initialized => source != null && source.Initialized;

        public ulong Version => source.Version;

        void IAsyncData.Request() => source.Request();

        public static Archetypes Find() => Finder.FindOrThrow<Archetypes>();
    }
}
