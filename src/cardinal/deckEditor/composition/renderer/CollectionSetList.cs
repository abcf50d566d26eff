/*
 * Lists the distinct card set numbers found across all archetypes in ascending order, leaving out
 * set 998. The list is rebuilt only when the archetypes version differs from the one cached at the
 * last update.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.data.readonlyWrappers;

namespace cardinal.deckEditor.composition.renderer {
	public class CollectionSetList : ReadOnlyVersionedList<int> {
		private static readonly ReadOnlyHashSet<int> blacklistedSets = new ReadOnlyHashSet<int>(new HashSet<int> { 998 });

		private readonly Archetypes archetypes;
		private ulong cachedArchetypes;
		public CollectionSetList(Archetypes archetypes) {
			this.archetypes = archetypes;
		}
		protected override void updateItems() {
			base.updateItems();

			if (cachedArchetypes != archetypes.Version) {
				HashSet<int> sets = new HashSet<int>();
				foreach (var archetypeComponent in archetypes.All) {
					HydraCardSetData setData;
					// Archetypes without set data, or whose set is null, add nothing.
					if (archetypeComponent.Value.TryGetOne<HydraCardSetData>(out setData)) {
						if (setData.CardSet != null) {
							if (!blacklistedSets.Contains(setData.CardSet.Value)) {
								sets.Add(setData.CardSet.Value);
							}
						}
					}
				}
				// The HashSet removes duplicates, so sets 3, 1, 3 and 998 become the list 1, 3.
				source.Set(sets.OrderBy(set => set));
			}
			cachedArchetypes = archetypes.Version;
		}
	}
}
