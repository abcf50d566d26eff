/*
 * Collection source that gives every known archetype the same CardCount instance of four tradable
 * cards. update finds Archetypes lazily and rebuilds the dictionary whenever the archetypes
 * version changes. Initialized, Request and CardCounts all run update first, and CardCounts
 * returns a read-only view built once over that dictionary.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;

public class TestCollection : ICollectionSource, IVersionedModel {
	#region Members
	readonly CardCount cardCount;
	Archetypes archetypes;
	readonly Dictionary<ArchetypeID, CardCount> cardCounts;
	readonly ReadOnlyDictionary<ArchetypeID, CardCount> unsafeCardCounts;
	bool initialized = false;
	/// <summary>
	/// Starts at 0, so the first update rebuilds unless the archetypes version is also 0.
	/// </summary>
	ulong cachedArchetypes = 0;
	#endregion

	#region Constructor
	public TestCollection() {
		cardCounts = new Dictionary<ArchetypeID, CardCount>();
		unsafeCardCounts = new ReadOnlyDictionary<ArchetypeID, CardCount>(cardCounts);

		cardCount = new CardCount() {
			Tradable = 4,
		};
	}
	#endregion

	#region Data
	public bool Initialized { get { update(); return initialized; } }

	void update() {
		if (archetypes == null) {
			archetypes = Finder.FindOrThrow<Archetypes>();
		}
		if (cachedArchetypes != archetypes.Version) {
			cachedArchetypes = archetypes.Version;
			initialized = archetypes.Initialized;
			cardCounts.Clear();
			if (archetypes.Initialized) {
				foreach (var pair in archetypes.All) {
					cardCounts.Add(pair.Key, cardCount);
				}
			}
		}
	}

	void ICollectionSource.Request() {
		update();
	}

	public ReadOnlyDictionary<ArchetypeID, CardCount> CardCounts {
		get { update(); return unsafeCardCounts; }
	}
	#endregion

	/// <summary>
	/// Reports 1 before the archetypes are found; otherwise it reports the archetypes version, the
	/// same value update compares against.
	/// </summary>
	public ulong Version { get { return (archetypes == null) ? 1 : archetypes.Version; } }
}
