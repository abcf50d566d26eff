/*
 * Tracks which card archetypes count as new by comparing the collection's current totals with
 * per-account totals cached in a file. After the session reports Connected, setupCache waits for
 * the collection to initialize, then loads the account's cache file. If that yields nothing, it
 * seeds the cache from the current collection and saves it, so everything owned on first run
 * counts as seen. IsArchetypeNew and TotalNewStacks read the cache, while Acknowledge updates one
 * entry and rewrites the file. Version sums the cache and collection versions, so a change to
 * either shows up in it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.session;
using UnityEngine;

public class CardinalNewArchetypes : MonoBehaviour {
	[Serializable]
	private struct CardState {
		/// <summary>
		/// Each file line holds the archetype ID text, a pipe, then the count.
		/// </summary>
		private const string fileLineFormat = "{0}|{1}";

		public ArchetypeID ArchID;
		public int Count;

		public CardState(ArchetypeID archID, int count) {
			this.ArchID = archID;
			this.Count = count;
		}

		public static CardState FromString(string line) {
			// A line such as "abc|3" splits into two items. Any other item count throws
			// InvalidFileFormatException, while a non-numeric count makes Int32.Parse throw its
			// own exception instead.
			string[] items = line.Split(new char[]{'|'});
			if (items.Length != 2) {
				throw new InvalidFileFormatException();
			}
			return new CardState(new ArchetypeID(items[0]), Int32.Parse(items[1]));
		}

		public override string ToString() {
			return string.Format(CardState.fileLineFormat, ArchID.ToString(), Count);
		}

		public class InvalidFileFormatException : Exception {}
	}

	#region Members
	string accountID = null;
	SessionProvider sessionProvider;
	Collection collection;
	readonly VersionedMap<ArchetypeID, int> cachedCounts = new VersionedMap<ArchetypeID, int>();
	#endregion

	#region Setup
	#region Initialization
	void Start() {
		sessionProvider = DataProvider.Get<SessionProvider>();
		collection = DataProvider.Get<Collection>();

		sessionProvider.AddListener<SessionProvider.Connected>(connected);
	}

	void OnDestroy() {
		sessionProvider.RemoveListener<SessionProvider.Connected>(connected);
	}
	#endregion

	void connected() { StartCoroutine(setupCache()); }

	IEnumerator setupCache() {
		//Wait for providers to load
		while (!collection.Initialized) {
			// Yields one frame at a time until the collection reports Initialized, so the later
			// sync reads loaded counts.
			yield return null;
		}
		// Clearing first means each connect rebuilds the cache from scratch instead of merging
		// onto a previous account's entries. The account ID set next names the cache file, so it
		// must be set before loadCache or saveCache run.
		cachedCounts.Clear();

		//Set the account ID
		accountID = sessionProvider.Session.Authentication.Success.Account.AccountID.ToString();

		//Load the cache
		if (!loadCache()) {
			//Sync cache as if new, no files exist yet
			syncCacheWithCollection();
			//Save to a file
			saveCache();
		}
	}
	#endregion

	#region Data
	/// <summary>
	/// Summing the two versions makes the value change when either the cache or the collection
	/// changes.
	/// </summary>
	public ulong Version { get { return cachedCounts.Version + collection.Version; } }
	#endregion

	#region Operation and Storage
	/// <summary>
	/// True only when the collection holds at least one card of the archetype and the cache has no
	/// entry for it or a zero count. Example: total 2 with cached 0 is new, but total 2 with cached
	/// 1 is not, even though the total grew.
	/// </summary>
	public bool IsArchetypeNew(ArchetypeID id) {
		int oldCount = 0;
		CardCount count;
		return (collection.CardCounts.TryGetValue(id, out count)
			&& count.Total > 0
			&& (!cachedCounts.TryGetValue(id, out oldCount) || oldCount == 0));
	}

	/// <summary>
	/// Stores the collection's current total as the cached count, and saves the file only when that
	/// value differs, so the archetype stops being new. Nothing happens before the session provider
	/// is initialized, or when the collection has no count for the archetype.
	/// </summary>
	public void Acknowledge(solnerex.core.archetypes.ArchetypeID archID) {
		var provider = Finder.FindOrThrow<SessionProvider>();
		if (!provider.Initialized) {
			return;
		}

		CardCount count;
		if (collection.CardCounts.TryGetValue(archID, out count)) {
			int oldCount;
			if (!cachedCounts.TryGetValue(archID, out oldCount) ||
				oldCount != count.Total) {
				cachedCounts[archID] = count.Total;
				saveCache();
			}
		}
	}
	#endregion

	#region File I/O
	/// <summary>
	/// The cache lives at newcache/ plus the account ID and ".bin" under the app data path, giving
	/// each account its own file.
	/// </summary>
	string NewCacheFilepath { get { return Paths.AppDataPath("newcache/"); } }
	string NewCacheFilename { get { return accountID + ".bin"; } }
	string NewCacheFilepathFull { get { return NewCacheFilepath + NewCacheFilename; } }

	/// <summary>
	/// Creates the directory if needed, then overwrites the whole file with one CardState line per
	/// cached entry.
	/// </summary>
	void saveCache() {
		var path = Path.GetDirectoryName(NewCacheFilepathFull);
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
		using (var writer = new StreamWriter(NewCacheFilepathFull, false)) {
			var e = cachedCounts.GetEnumerator();
			while (e.MoveNext()) {
				var kvp = e.Current;
				writer.WriteLine(new CardState(kvp.Key, kvp.Value).ToString());
			}
		}
	}

	/// <summary>
	/// Copies every collection total into the cache, marking all currently owned archetypes as
	/// already seen.
	/// </summary>
	void syncCacheWithCollection() {
		var colCounts = collection.CardCounts.GetEnumerator();
		while (colCounts.MoveNext()) {
			var state = colCounts.Current;
			ArchetypeID archID = state.Key;
			int total = state.Value.Total;
			cachedCounts[archID] = total;
		}
	}

	/// <summary>
	/// Returns true only if the file exists and yields at least one entry. A format error deletes
	/// the file and any other exception only logs; either way false is returned, which makes
	/// setupCache sync from the collection and save.
	/// </summary>
	bool loadCache() {
		bool result = false;
		if (File.Exists(NewCacheFilepathFull)) {
			try {
				using (var reader = new StreamReader(NewCacheFilepathFull)) {
					while (!reader.EndOfStream) {
						var state = CardState.FromString(reader.ReadLine());
						if (state.ArchID != null) {
							cachedCounts.Add(state.ArchID, state.Count);
						}
					}
				}
				result = cachedCounts.Count > 0;
			} catch (CardState.InvalidFileFormatException e) {
				Debug.LogWarningFormat("Couldn't load newcache.bin correctly, could not read format. Trace: {0}", e.StackTrace);
				File.Delete(NewCacheFilepathFull);
			} catch(Exception e) {
				Debug.LogWarningFormat("Couldn't load newcache.bin: {0} Trace: {1}", e.Message, e.StackTrace);
			}
		}
		return result;
	}
	#endregion

	/// <summary>
	/// Deleting the file and emptying the cache makes every owned archetype count as new until
	/// acknowledged.
	/// </summary>
	public void ClearNewTags() {
		File.Delete(NewCacheFilepathFull);
		cachedCounts.Clear();
	}

	/// <summary>
	/// How many of the collection's card stacks (one per archetype) are new.
	/// </summary>
	public int TotalNewStacks {
		get {
			// Walks every collection key on each read and counts those for which IsArchetypeNew
			// holds.
			int total = 0;
			foreach (var id in collection.CardCounts.Keys) {
				if (IsArchetypeNew(id)) {
					total++;
				}
			}
			return total;
		}
	}
}
