using System;
using System.Collections.Generic;
using solnerex.core.prefabs;
using UnityEngine;

namespace cardinal.src.prefabs.tagModules
{
    /// <summary>
    /// Pairs each entry's tags with the resource path of its prefab, in the order the entries were
    /// set; the first entry whose tags fit the context wins.
    /// </summary>
    public class TagsLookup : PrefabLookup
    {
        [SerializeField]
        private List<PrefabLookupEntry<TagsMetadata>> entries = new List<PrefabLookupEntry<TagsMetadata>>();

        public bool TryGetFirst(IMetadataMatcher<TagsMetadata> matcher, out PrefabLookupEntry<TagsMetadata> entry)
        {
            entry = entries.Find(e => matcher.Match(e.Metadata));
            return entry != null;
        }

        public override int EntryCount
        {
            get { return entries.Count; }
        }

        public override Type GetMonoType()
        {
            return typeof(GameObject);
        }

        public override Type GetMetaType()
        {
            return typeof(TagsMetadata);
        }
    }
}
