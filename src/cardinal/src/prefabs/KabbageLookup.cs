using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using solnerex.core.prefabs;

namespace cardinal.src.prefabs
{
	/// <summary> Kabbage lookup. </summary>
	public class KabbageLookup : PrefabLookup<MetaKabbage, Kabbage>
	{
		/// <summary> The entries. </summary>
		[SerializeField, HideInInspector] private List<Entry> entries = new List<Entry>();
		
		/// <summary>
		/// Replaces every stored entry rather than merging, so entries passed in earlier calls are
		/// dropped.
		/// </summary>
		public override void SetEntries(IEnumerable<KeyValuePair<Kabbage, string>> newEntries)
		{
			entries.Clear();
			foreach (var newEntry in newEntries)
			{
				// Only the metadata and path are stored, so later changes to the source object are
				// not seen until this is called again.
				entries.Add(new Entry(newEntry.Key.GetMetadata(), newEntry.Value));
			}
		}

		/// <summary> Try get first. </summary>
		/// <param name="matcher"> The matcher. </param>
		/// <param name="entry">	The entry. </param>
		/// <returns> true if it succeeds, false if it fails. </returns>
		public override bool TryGetFirst(IMetadataMatcher<MetaKabbage> matcher, out PrefabLookupEntry<MetaKabbage> entry)
		{
			// With no entry matching, entry stays null and false is returned.
			var result = false;
			entry = null;
			// Entries are scanned in stored order, so the first match depends on the order given
			// to SetEntries.
			foreach (var kabbage in entries)
			{
				if (matcher.Match(kabbage.Metadata))
				{
					entry = kabbage;
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary> Gets all. </summary>
		/// <param name="matcher"> The matcher. </param>
		/// <param name="matches">	The matches. </param>
		public override void GetAll(IMetadataMatcher<MetaKabbage> matcher, IList<PrefabLookupEntry<MetaKabbage>> matches)
		{
			// Appends to the caller's list without clearing it, so existing items are kept and
			// duplicates can build up across calls.
			foreach (var kabbage in entries)
			{
				if (matcher.Match(kabbage.Metadata))
				{
					matches.Add(kabbage);
				}
			}
		}

		/// <summary> Gets the entry count. </summary>
		/// <value> The entry count. </value>
		public override int EntryCount
		{
			get
			{
				return entries.Count();
			}
		}

		/// <summary> An entry. </summary>
		[Serializable]
		private class Entry : PrefabLookupEntry<MetaKabbage>
		{
			/// <summary> Constructor. </summary>
			/// <param name="other"> Another instance to copy from. </param>
			public Entry(PrefabLookupEntry<MetaKabbage> other)
				: base(other.Metadata, other.ResourcePath)
			{
			}

			/// <summary> Constructor. </summary>
			/// <param name="kabbage"> The kabbage metadata. </param>
			/// <param name="path">	The resource path. </param>
			public Entry(MetaKabbage kabbage, string path)
				: base(kabbage, path)
			{
			}
		}
	}
}
