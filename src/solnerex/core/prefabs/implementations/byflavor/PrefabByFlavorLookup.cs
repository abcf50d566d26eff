/*
 * Stores flavor-tagged prefab paths and returns the ones whose flavors all appear in a matcher's
 * context. SetEntries copies each prefab's metadata and path into the serialized list, then sorts
 * it so entries with more flavors come first. GetAll scans in that order, and TryGetFirst takes
 * the first hit, which is the match with the most flavors. A reused list holds the matches during
 * TryGetFirst and is emptied before it returns.
 */
namespace solnerex.core.prefabs.implementations.byflavor
{
	using core;
	using core.prefabs;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Orders entries by flavor count in descending order, then by descending GetHashCode of the
	/// metadata when counts are equal.
	/// </summary>
	class PrefabByFlavorMetadataComparer : IComparer<PrefabLookupEntry<PrefabFlavorsMetaData>>, IComparer<PrefabFlavorsMetaData>, IComparer<PrefabByFlavorLookup.Entry>
    {
        private PrefabByFlavorMetadataComparer() {}

        /// <summary>
        /// A single shared instance; the private constructor prevents others from being created.
        /// </summary>
        public static PrefabByFlavorMetadataComparer Instance = new PrefabByFlavorMetadataComparer();

        /// <summary>
        /// The explicit interface methods all forward to the static Compare, so every entry type
        /// sorts the same way.
        /// </summary>
        int IComparer<PrefabFlavorsMetaData>.Compare(PrefabFlavorsMetaData x, PrefabFlavorsMetaData y)
        {
            return Compare(x, y);
        }
        int IComparer<PrefabLookupEntry<PrefabFlavorsMetaData>>.Compare(PrefabLookupEntry<PrefabFlavorsMetaData> x, PrefabLookupEntry<PrefabFlavorsMetaData> y)
        {
            return Compare(x, y);
        }

        public static int Compare(PrefabLookupEntry<PrefabFlavorsMetaData> x, PrefabLookupEntry<PrefabFlavorsMetaData> y)
        {
            return Compare(x.Metadata, y.Metadata);
        }

        public static int Compare(PrefabFlavorsMetaData x, PrefabFlavorsMetaData y)
        {
            int result;

            // Arguments are swapped to sort in descending order. For example, x with 3 flavors and
            // y with 1 gives 1.CompareTo(3) = -1, so x comes first.
            result = y.FlavorCount.CompareTo(x.FlavorCount);
            if (result == 0)
            {
                result = y.GetHashCode().CompareTo(x.GetHashCode());
            }

            return result;
        }

        int IComparer<PrefabByFlavorLookup.Entry>.Compare(PrefabByFlavorLookup.Entry x, PrefabByFlavorLookup.Entry y)
        {
            return Compare(x.Metadata, y.Metadata);
        }
    }

	public class PrefabByFlavorLookup : PrefabLookup<PrefabFlavorsMetaData, PrefabByFlavorMetadata>
	{
        readonly List<PrefabLookupEntry<PrefabFlavorsMetaData>> cachedMatchingEntries = new List<PrefabLookupEntry<PrefabFlavorsMetaData>>();

        [Serializable]
        public class Entry : PrefabLookupEntry<PrefabFlavorsMetaData>
        {
            public Entry(PrefabFlavorsMetaData metadata, string resourcePath) : base(metadata, resourcePath)
            {
            }
            public Entry(PrefabLookupEntry<PrefabFlavorsMetaData> other)
                : base(other.Metadata, other.ResourcePath)
            {
            }
        }

        [SerializeField]
		[HideInInspector]
        List<Entry> entries = new List<Entry>();
        public override void SetEntries(IEnumerable<KeyValuePair<PrefabByFlavorMetadata, string>> newEntries)
        {
            entries.Clear();
            foreach (var entry in newEntries)
            {
                entries.Add(new Entry(entry.Key.GetMetadata(), entry.Value));
            }
            // This sort is what makes GetAll, and therefore TryGetFirst, return the entries with
            // the most flavors first.
            entries.Sort(PrefabByFlavorMetadataComparer.Instance);
		}
        public override bool TryGetFirst(IMetadataMatcher<PrefabFlavorsMetaData> matcher, out PrefabLookupEntry<PrefabFlavorsMetaData> entry)
        {
            entry = null;
            // The buffer is empty on entry because the Clear below runs on every call.
            GetAll(matcher, cachedMatchingEntries);
            var result = cachedMatchingEntries.Count > 0;
			if (result)
			{
				entry = cachedMatchingEntries[0];
			}
			cachedMatchingEntries.Clear();
            return result;
		}
        /// <summary>
        /// Matches are appended in stored order, and the caller's list is not cleared first.
        /// </summary>
        public override void GetAll(IMetadataMatcher<PrefabFlavorsMetaData> matcher, IList<PrefabLookupEntry<PrefabFlavorsMetaData>> matches)
		{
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
			get
			{
				return entries.Count;
			}
		}
	}
}
