/*
 * Serialized list of badge prefab entries, keyed by a uint read from each prefab's metadata.
 * SetEntries replaces the list sorted by key. OrderBy is stable, so entries sharing a key keep
 * their given order, and TryGetFirst, a linear scan, returns the earliest of them.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.ranked.renderers
{
    public class RankRenderLookup : PrefabLookup<uint, DialogRank>
    {
        [SerializeField, HideInInspector]
        private List<Entry> entries = new List<Entry>();

        [System.Serializable]
        private class Entry : PrefabLookupEntry<uint>
        {
            /// <summary>
            /// Copies metadata and resource path from any lookup entry.
            /// </summary>
            public Entry(PrefabLookupEntry<uint> other) : base(other.Metadata, other.ResourcePath) { }
            public Entry(uint metadata, string resourcePath) : base(metadata, resourcePath) { }
        }

        public override int EntryCount { get { return entries.Count; } }

        public override void SetEntries(IEnumerable<KeyValuePair<DialogRank, string>> newEntries)
        {
            this.entries.Clear();
            this.entries.AddRange(newEntries.Select(pair => new Entry(pair.Key.GetMetadata(), pair.Value)).OrderBy(entry => entry.Metadata));
        }

        public override bool TryGetFirst(IMetadataMatcher<uint> matcher, out PrefabLookupEntry<uint> entry)
        {
            var found = false;
            entry = null;
            foreach (var curEntry in entries)
            {
                if (matcher.Match(curEntry.Metadata))
                {
                    entry = curEntry;
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Appends to matches without clearing it, so earlier contents of the list are kept.
        /// </summary>
        public override void GetAll(IMetadataMatcher<uint> matcher, IList<PrefabLookupEntry<uint>> matches)
        {
            foreach (var curEntry in entries)
            {
                if (matcher.Match(curEntry.Metadata))
                {
                    matches.Add(curEntry);
                }
            }
        }
    }
}
