using System.Collections.Generic;
using solnerex.core.data.@async;
using UnityEngine;

namespace solnerex.core.progression
{
    /// <summary>
    /// Scene access to the account's scenarios (campaigns, acts, chapters, story episodes), by ID
    /// and as trees from their roots. Everything but Initialized needs SetSource called first.
    /// </summary>
    public sealed class Scenarios : MonoBehaviour, IAsyncData, IVersionedModel
    {
        IScenariosSource source;

        public void SetSource(IScenariosSource source)
        {
            this.source = source;
        }

        public ReadOnlyDictionary<ScenarioID, ScenarioComponent> All
        {
            get { return source.All; }
        }

        /// <summary>
        /// The scenarios that are no other scenario's child, in the order the server listed them.
        /// </summary>
        public IList<ScenarioComponent> Roots
        {
            get { return source.Roots; }
        }

        /// <summary>
        /// Reports false while no source is set, rather than throwing.
        /// </summary>
        public bool Initialized
        {
            get { return source != null && source.Initialized; }
        }

        public ulong Version
        {
            get { return source.Version; }
        }

        void IAsyncData.Request()
        {
            source.Request();
        }
    }
}
