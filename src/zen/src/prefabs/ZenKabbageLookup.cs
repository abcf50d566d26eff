namespace zen.src.prefabs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using solnerex.core.prefabs;

	/// <summary>
	/// Serialized table from kabbage metadata to prefab resource path, scanned in stored order.
	/// </summary>
	public class ZenKabbageLookup : PrefabLookup<ZenMetaKabbage, ZenKabbage>
	{
		/// <summary>
		/// Filled only through SetEntries. It is serialized so the table is kept with the asset
		/// while staying out of the inspector.
		/// </summary>
		[SerializeField, HideInInspector] private List<Entry> entries = new List<Entry>();

		public override int EntryCount { get { return entries.Count; } }

		public override void SetEntries(IEnumerable<KeyValuePair<ZenKabbage, string>> newEntries)
		{
			// This replaces the whole table, keeping the order of newEntries.
			entries.Clear();
			entries.AddRange(newEntries.Select(pair => new Entry(pair.Key.GetMetadata(), pair.Value)));
		}

		public override bool TryGetFirst(IMetadataMatcher<ZenMetaKabbage> matcher, out PrefabLookupEntry<ZenMetaKabbage> entry)
		{
			// The first match in stored order wins. With none, entry is null and the result is
			// false.
			entry = entries.FirstOrDefault(kabbage => matcher.Match(kabbage.Metadata));
			return entry != null;
		}

		public override void GetAll(IMetadataMatcher<ZenMetaKabbage> matcher, IList<PrefabLookupEntry<ZenMetaKabbage>> matches)
		{
			foreach (var kabbage in entries.Where(kabbage => matcher.Match(kabbage.Metadata)))
			{
				// Matches are appended to the caller's list, which is not cleared first.
				matches.Add(kabbage);
			}
		}

		[Serializable]
		private class Entry : PrefabLookupEntry<ZenMetaKabbage>
		{
			public Entry(ZenMetaKabbage kabbage, string path)
				: base(kabbage, path)
			{
			}
		}
	}
}
