/*
 * Stores each prefab's tag and path rather than the TaggedPrefab component. Lookups test each
 * stored tag with the matcher in list order. TryGetFirst stops at the first hit, while GetAll
 * collects every hit.
 */
using System;
using System.Collections.Generic;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.prefabs
{
    /// <summary>
    /// Pairs each prefab tag with the resource path of its prefab, in the order the entries were
    /// set; the first match wins.
    /// </summary>
    public class TaggedPrefabLookup : PrefabLookup<StringStruct, TaggedPrefab>
    {
        [SerializeField]
        private List<PrefabLookupEntry<StringStruct>> entries = new List<PrefabLookupEntry<StringStruct>>();

        public override void SetEntries(IEnumerable<KeyValuePair<TaggedPrefab, string>> newEntries)
        {
            // Clearing first leaves only the new entries; a repeated tag is kept twice, and
            // TryGetFirst only ever finds the earlier one.
            entries.Clear();
            foreach (var entry in newEntries)
            {
                entries.Add(new PrefabLookupEntry<StringStruct>(entry.Key.GetMetadata(), entry.Value));
            }
        }

        public override bool TryGetFirst(IMetadataMatcher<StringStruct> matcher, out PrefabLookupEntry<StringStruct> entry)
        {
            entry = entries.Find(e => matcher.Match(e.Metadata));
            // A miss leaves entry null and returns false.
            return entry != null;
        }

        public override void GetAll(IMetadataMatcher<StringStruct> matcher, IList<PrefabLookupEntry<StringStruct>> matches)
        {
            // Hits are appended, so anything already in matches stays there.
            foreach (var entry in entries)
            {
                if (matcher.Match(entry.Metadata))
                {
                    matches.Add(entry);
                }
            }
        }

        public override int EntryCount
        {
            get { return entries.Count; }
        }
    }
}
